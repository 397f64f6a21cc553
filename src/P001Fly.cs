/*
 * Builds and runs a side-scrolling flight level. SuperAwake looks up the scene layers and UI,
 * decides whether the tutorial runs, picks a random level and calls LoadLevel. LoadLevel lays
 * obstacle templates end to end, places a hidden UFO past the last one and stretches the game
 * layer's collider to the final length. Each frame, UpdateProgress turns the candy layer's x
 * position into progress-bar fill and an icon position. The public methods move mGameStep through
 * intro, tutorial, fly and fly-out, and some of them chain to each other through Invoke by method
 * name, so renaming them breaks those timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using Spine.Unity;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class P001Fly : PBase
{
	// 游戏状态
	public enum P001GameStep
	{
		Intro,          // 开场动画
		Learning1,      // 教程1 点击屏幕飞
		Learning2,      // 教程2 穿过障碍
		StartAni,       // 点亮第一块文字
		Fly,            // 玩家飞行
		FlyEnd,         // 飞行结束，出现UFO并获取拍照权限
		UfoOut,         // UFO飞出屏幕，获取Candy飞出权限
		CandyOut,       // 玩家飞走，等待照片
	}
	/// <summary>
	/// Public so the phase can be read outside this class; here only StartFly, StartLearning1,
	/// StartLearning2, EndLearning1 and FlyOut change it.
	/// </summary>
	[HideInInspector]
	public P001GameStep mGameStep;
	
	//
	GameObject mGameLayer;
	GameObject mLevelLayer;
	GameObject mCandyLayer;
	Transform mCandyLayerTrans;
	UISprite mProgressSp;
    UISprite mCandyIconSp;
    Transform mCandyIconTrans;
    /// <summary>
    /// The icon's starting local position, captured once in SuperAwake. UpdateProgress adds a fresh
    /// offset to it every frame instead of accumulating movement.
    /// </summary>
    Vector3 mCandyIconSavePos;

    [SerializeField]
    public List<P001LevelConfig> levelList;			// 关卡配置表
	public P001LevelConfig learningLevel;
	public int currentChooseLevel = 0;					// 当前关卡
	[HideInInspector]
	public float learningRoadLength;
	[HideInInspector]
	public float roadLength;							// 公路长度

	FingerMoveTip fingerTip;		// 手势引导
	FingerCircleTip circleTip;      // 转圈图标引导

	GameObject mBgMaskGo;                   // 黑屏遮罩
	/// <summary>
	/// Set to 1, 2 or 3 in LoadLevel; it picks both the UFO skin and the icon sprite, and is copied
	/// into GameManager.
	/// </summary>
	int ufoNo;							// 随机ufo类型
	
	public GameObject ufoGo;			// ufo实例化好的对象
	[HideInInspector]
	public float realLength = 0;
	public bool debugLevel = true;		// 调试使用 硬编码关卡
	
	float percent;

	[HideInInspector]
	public bool isNeedLearning = true;
	/// <summary>
	/// Reused every frame; only x is written, so y and z stay zero.
	/// </summary>
	Vector3 offsetPos = Vector3.zero;
	
	protected override void SuperAwake()
	{
		base.SuperAwake();
		//
		mGameLayer = CandyUtils.FindGameObject("Art","Game");
		mLevelLayer = WJUtils.FindGameObjectByName(mGameLayer, "Level");
		mCandyLayer = CandyUtils.FindGameObject("Art","candyLayer");
		mCandyLayerTrans = mCandyLayer.transform;
		mProgressSp = CandyUtils.FindGameObject("UI Root","progressbar2").GetComponent<UISprite>();
		mProgressSp.fillAmount = 0f;
		
		mCandyIconSp = CandyUtils.FindGameObject("UI Root","candyicon").GetComponent<UISprite>();
        DataManagerShortcuts.SaveCurrentLocalPosition(mCandyIconSp.gameObject);
        mCandyIconTrans = mCandyIconSp.transform;
        mCandyIconSavePos = DataManagerShortcuts.GetSavedLocalPositon(mCandyIconSp.gameObject);
        //

        isNeedLearning = GameManager.Instance.p001NeedLearning;
		if(isNeedLearning)
		{
			GameManager.Instance.p001NeedLearning = false;
			fingerTip = CandyUtils.FindGameObject("UI Root","handTip").GetComponent<FingerMoveTip>();
			circleTip = CandyUtils.FindGameObject("UI Root","circleTip").GetComponent<FingerCircleTip>();
			mBgMaskGo = CandyUtils.FindGameObject("Art","bgMask");
		}
		// debugLevel is cleared right before the test, so the branch always runs. A random index
		// from 0 to levelList.Count - 1 replaces the serialized currentChooseLevel.
		debugLevel = false;
		if(!debugLevel)
			currentChooseLevel = UnityEngine.Random.Range(0,levelList.Count);  
		LoadLevel();
		// Per-run hit counter; P002Candy.Hit increments it and FlyOut reports it.
		GameManager.Instance.P001HitTime = 0;
	}
	
    // 上下文菜单“加载关卡”
	[ContextMenu("Load Level")]
	public void LoadLevel()
	{
		// The layers are looked up again here because the context menu can run this method outside
		// play mode, when SuperAwake may not have set the fields.
		ClearLevel();
		mGameLayer = CandyUtils.FindGameObject("Art","Game");
		mLevelLayer = WJUtils.FindGameObjectByName(mGameLayer, "Level");
		
		P001LevelConfig currentLevel = levelList[currentChooseLevel];
		var levelNames = currentLevel.level;
		// The cursor starts at x = 10 and each obstacle advances it by that obstacle's width. The
		// tutorial obstacles, when present, come first, and the main level continues from where
		// they end.
		float roadPosx = 10;

        GameObject obstacleRootGo = CandyUtils.FindGameObject("Art", "Obstacle");
		// 加载教程关卡
		if (isNeedLearning)
		{
			for (int i = 0; i < learningLevel.level.Count; i++)
			{
				// 放置障碍
				string item = learningLevel.level[i];
				GameObject templateGo = CandyUtils.FindGameObject(obstacleRootGo, item);
				// Width is the collider's size minus its x offset. Example: with size 4, offset 0
				// and cursor 10, the centre goes to 12 and the cursor moves to 14.
				float boxWidth = templateGo.GetComponent<BoxCollider2D>().size.x - templateGo.GetComponent<BoxCollider2D>().offset.x;
				GameObject obstacleGo = NGUITools.AddChild(mLevelLayer, templateGo);
				// Only y comes from the template; z is forced to 0.
				obstacleGo.transform.position = new Vector3(boxWidth / 2f + roadPosx, templateGo.transform.position.y, 0);
				roadPosx = obstacleGo.transform.position.x + boxWidth / 2f;
			}
			learningRoadLength = roadPosx;
		}

        // 放置障碍
        for (int i = 0; i < levelNames.Count; i++)
		{
			string item = levelNames[i];
            GameObject templateGo = CandyUtils.FindGameObject(obstacleRootGo, item);
			float boxWidth = templateGo.GetComponent<BoxCollider2D>().size.x - templateGo.GetComponent<BoxCollider2D>().offset.x;
			GameObject obstacleGo = NGUITools.AddChild(mLevelLayer, templateGo);
			obstacleGo.transform.position = new Vector3(boxWidth / 2f + roadPosx, templateGo.transform.position.y, 0);
			roadPosx = obstacleGo.transform.position.x + boxWidth / 2f;
		}
		roadLength = roadPosx;

		// The integer Random.Range excludes its maximum, so ufoNo is 1, 2 or 3.
		ufoNo = UnityEngine.Random.Range(1,4);
		GameManager.Instance.p001UfoNo = ufoNo;
		ufoGo = Common.InstantiateDump("UI/P001Fly1/Prefabs/ufo",mLevelLayer,true);
		// The UFO sits 13 units past the last obstacle and stays inactive until ShowUfo is called.
		ufoGo.transform.position = new Vector3(roadLength + 13, 0, 0);
		ufoGo.GetComponent<SkeletonAnimation>().skeleton.SetSkin("ufo" + ufoNo);
		ufoGo.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "aniFly", true);
		ufoGo.SetActive(false);

		GameObject ufoIconGo = CandyUtils.FindGameObject("UI Root/Screen_Top", "ufo");
		ufoIconGo.GetComponent<UISprite>().spriteName = "ufoicon" + ufoNo;
		ufoIconGo.GetComponent<UISprite>().MakePixelPerfect();
        // 真正终点
        realLength = roadLength + 10;
		// The points run along y = 0 from the origin to realLength, so the collider spans the
		// whole course.
		Vector2[] vecs = new Vector2[] {
				new Vector2(0,0), 
				new Vector2(0,0), 
				new Vector2(realLength,0), 
				 };
		mGameLayer.GetComponent<PolygonCollider2D>().points = vecs;
	}

    // 上下文菜单“关卡数据清空”
	[ContextMenu("Clear Level")]
	public void ClearLevel()
	{
		mGameLayer = CandyUtils.FindGameObject("Art","Game");
		mLevelLayer = WJUtils.FindGameObjectByName(mGameLayer, "Level");
		NGUITools.DestroyChildren(mLevelLayer.transform);
	}
	/// <summary>
	/// Returns true in the editor when not playing. During play it returns the global flag, which
	/// SuperAwake has already cleared when the tutorial was taken, so it reads false during that
	/// same run.
	/// </summary>
	public bool NeedLearning()
	{
		if(!Application.isPlaying)                                                         
			return true;
		return GameManager.Instance.p001NeedLearning;                       
	}
	
	// PBase 方法
	protected override void SuperStart()
	{
		base.SuperStart();
	}
		
	protected override void OnFinishLoading()
	{
		base.OnFinishLoading();
	}

    /// <summary>
    /// Coroutine. After 1 s it sets TempHeartNum to 3 and takes an in-game photo; after another
    /// second it loads the P021 scene additively on top of this one.
    /// </summary>
    IEnumerator TakePhoto()
    {
        yield return new WaitForSeconds(1f);
        GameManager.Instance.TempHeartNum = 3;
        TakePhotoInGame();

        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync(GameManager.Instance.GetSceneName(PageNumber.P021), LoadSceneMode.Additive);
    }

    protected override void SuperDestroy()
	{
		base.SuperDestroy();
	}
	
	protected override PageNumber GetPageNum ()
	{
		return PageNumber.P001;
	}
	
	// 拍照时隐藏游戏菜单
	protected override void OnNotifySnapshotBefore () 
	{
		base.OnNotifySnapshotBefore ();
		mGameMenu.SetActive (false);
	}

	/// <summary>
	/// Restores the menu hidden in OnNotifySnapshotBefore.
	/// </summary>
	protected override void OnNotifySnapshotAfter () 
	{
		base.OnNotifySnapshotAfter ();
		mGameMenu.SetActive (true);
	}
	
	void Update () 
    {
		UpdateProgress();
	}
	void UpdateProgress()
	{
		// Progress is the candy layer's world x divided by roadLength, clamped to 0..1. Example:
		// roadLength 50 and x 20 give 0.4, so the bar is 40% filled and the icon sits 0.4 of the
		// bar's width to the right of its saved position.
		percent = mCandyLayerTrans.position.x / roadLength;
		percent = Mathf.Clamp01(percent);
		mProgressSp.fillAmount = percent;

        offsetPos.x = percent * mProgressSp.width;
        mCandyIconTrans.localPosition = mCandyIconSavePos + offsetPos;
    }
	// 其他方法
		// 正式游戏开场动画
	public void PlayStartAni () 
	{
		CandyUtils.FindGameObject("UI Root","StartEffect").SetActive(true);
		// Both branches wait 1.5 s while the start effect shows. Invoke finds the method by name,
		// so these strings must match StartLearning1 and StartFly.
		if(isNeedLearning)
			Invoke("StartLearning1",1.5f);
		else
			Invoke("StartFly",1.5f);
	}
	public void StartFly () 
	{	
		// Hides the start effect that PlayStartAni turned on.
		CandyUtils.FindGameObject("UI Root","StartEffect").SetActive(false);
		mGameStep = P001GameStep.Fly;
		Common.PlaySoundEffect("Candy:p001_vo01");
	}
	
	// 教程
	public void StartLearning1 () 
	{
		// Requires mBgMaskGo and circleTip, which SuperAwake finds only when isNeedLearning was
		// true.
		mGameStep = P001GameStep.Learning1;
		mBgMaskGo.SetActive(true);
		CandyUtils.AutoSetLabel(CandyUtils.FindGameObject("UI Root","tips1Text"));
		CandyUtils.FindGameObject("UI Root","tips1Text").SetActive(true);
		PlayCircleTip();
		Common.PlaySoundEffect("Candy:p001_vo02");
	}
	
	public void EndLearning1 () 
	{
		StopCircleTip();
		// The step moves to Learning2 here, and StartLearning2 sets it again. The mask is faded by
		// its Animator rather than deactivated, and StartLearning2 calls SetActive(true) on it.
		mGameStep = P001GameStep.Learning2;
		mBgMaskGo.GetComponent<Animator>().Play("bgMask@Hide");
		CandyUtils.FindGameObject("UI Root","tips1Text").SetActive(false);
		Common.StopSoundEffect("Candy:p001_vo02");
	}
	public void StartLearning2 () 
	{
		mGameStep = P001GameStep.Learning2;
		mBgMaskGo.SetActive(true);
		CandyUtils.AutoSetLabel(CandyUtils.FindGameObject("UI Root","tips2Text"));
		CandyUtils.FindGameObject("UI Root","tips2Text").SetActive(true);
		PlayHandTip();
		Common.PlaySoundEffect("Candy:p001_vo03");
	}
	
	public void EndLearning2 () 
	{
		// Unlike EndLearning1, this leaves mGameStep unchanged at Learning2.
		StopHandTip();
		mBgMaskGo.GetComponent<Animator>().Play("bgMask@Hide");
		CandyUtils.FindGameObject("UI Root","tips2Text").SetActive(false);
		Common.StopSoundEffect("Candy:p001_vo03");
	}

	public void PlayEndAni()
	{
		// 烟花
		CandyUtils.FindGameObject("UI Root","FinishEffect").SetActive(true);
		// The particles are parented to Art/Camera; the local z of 10 set below places them in
		// front of that camera.
		var par = CandyUtils.ShowParticles("Particles/Finish",GameObject.Find("Art/Camera"),-1f,false);
		Common.PlaySoundEffect("Effect:finish");
		Common.PlaySoundEffect("Common:win");
		// The extra voice line plays only in the Battle game type.
		if(GameManager.Instance.GetGameInfo().gameType == GameManager.GameType.Battle)
			Common.PlaySoundEffect("Candy:p001_vo04");
		par.transform.localPosition = new Vector3(0,0,10);
	}
	public void ShowUfo()
	{
		// Reveals the UFO that LoadLevel placed past the end of the road.
		ufoGo.SetActive(true);
	}
	
	public void FlyOut ()
	{
		mGameStep = P001GameStep.CandyOut;
		// FinishGame is invoked by name 2 s after the switch to CandyOut.
		Invoke("FinishGame",2.0f);
		Common.PlaySoundEffect("P001:p001_flyout");
		// Reports the level index and the hit count padded to three digits; for example, level 2
		// with 7 hits gives "level2_007".
		WJUtils.UmengEvent("p001hitcount",new string[] {
				string.Format("level{0}_{1:000}", this.currentChooseLevel, GameManager.Instance.P001HitTime)
				});
	}
	
	// Tip
	public void PlayHandTip()
	{
		// The hand tip moves from the origin to 0.3 units up. Like circleTip, fingerTip is only
		// found when the tutorial is on.
		fingerTip.startPos = Vector3.zero;
		fingerTip.endPos = new Vector3(0, 0.3f, 0);
		fingerTip.PlayFingerTip();
	}
	public void StopHandTip()
	{
		fingerTip.StopFingerTip();
	}
	
	public void PlayCircleTip()
	{
		circleTip.PlayFingerTip();
	}
	public void StopCircleTip()
	{
		circleTip.StopFingerTip();
	}
}
