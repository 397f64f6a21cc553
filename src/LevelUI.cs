/*
 * Drives the level board UI: a progress bar, a heart counter and a level star, all read from the
 * GameManager singleton. Awake fills them once, and OnDoRefresh re-reads them and tweens the bar.
 * AddHeart and AddHeartOnly fly heart sprites from a start position to the heart icon. Each
 * arrival writes the new counts to GameManager and calls Dirty(), so the displayed values follow
 * the stored ones rather than local fields. Show and Hide play Animator states, and AniInFinish
 * and AniOutFinish forward to the OnShowFinish and OnHideFinish events.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class LevelUI : DirtyObject {
	public delegate void EventOnShowFinish();

	public event EventOnShowFinish OnShowFinish;

	public delegate void EventOnHideFinish();

	public event EventOnHideFinish OnHideFinish;

	UISprite mProgressSp;
	UILabel mNumLbl;
	UISprite mStarSp;


	GameObject mHeartIconGo;
	ParticleSystem mLevelUpParticle;

	GameObject mLevelboardGo;

	int mLevelNo;						//臉蛋等級
	int mHeartNum;						//愛心數量
	/// <summary>
	/// Last fill fraction shown, from 0 to 1; OnDoRefresh compares it with the new value to detect
	/// the bar becoming full.
	/// </summary>
	float mPercent = 0;					//進度條百分比

	Animator mAnimator;
    /// <summary>
    /// Set on the first level board click, so the voice line plays once per instance.
    /// </summary>
    bool isPlayVoice;

	void Awake()
	{
		mHeartIconGo 	= WJUtils.FindGameObjectByNameInAllChildren (this.gameObject,"icon");
		mProgressSp 	= WJUtils.FindGameObjectByNameInAllChildren (this.gameObject,"progress").GetComponent<UISprite> ();
		mNumLbl 		= WJUtils.FindGameObjectByNameInAllChildren (this.gameObject,"num").GetComponent<UILabel> ();
		mStarSp 		= WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "star").GetComponent<UISprite> ();

		mLevelUpParticle = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "P911_levelup").GetComponent<ParticleSystem> ();

		mLevelNo		= Singleton<GameManager> .Instance.GetHouseLevel ();	//取得臉蛋等級
		mStarSp.spriteName = "levelicon" + mLevelNo;							//設定星星
		mStarSp.MakePixelPerfect();

		// At level 5 the bar is drawn full regardless of the level-up counts.
		if(mLevelNo == 5)
		{
			mPercent = 1;
		}
		else
		{
			// Multiplying by 1.0f forces float division: 3 of 4 gives 0.75, where integer division
			// would give 0.
			mPercent = 1.0f * Singleton<GameManager> .Instance.GetLevelUpNum() / Singleton<GameManager> .Instance.GetNeedLevelUpNum ();			//計算百分比
		}
		mProgressSp.fillAmount = mPercent;															//設定進度條

		mHeartNum  			= Singleton<GameManager> .Instance.GetHeartNum();						//取得愛心數量
		mNumLbl.text = mHeartNum.ToString();														//設定愛心數量顯示


		mLevelboardGo		= WJUtils.FindGameObjectByNameInAllChildren(this.gameObject,"levelboard");
        // The level board only reacts to clicks in the P101 scene; elsewhere no NGUIEventDelegate
        // is added to it.
        if(SceneManager.GetActiveScene().name == Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101))
        {
            mLevelboardGo.AddComponent<NGUIEventDelegate>().OnSingleClick += OnLevelBoardClick;
        }

		mAnimator = this.gameObject.GetComponent<Animator> ();
	}

	void OnLevelBoardClick(NGUIEventDelegate sender)
	{
        Common.PlaySoundEffect("Common:click_normal");
		// Each click reopens the levelInfo panel and plays the click sound, but the voice follows
		// only on the first click.
		CandyUtils.FindGameObject ("UI Root", "levelInfo").SetActive (true);
        if(!isPlayVoice) {
            isPlayVoice = true;
            Common.PlaySoundEffect("Candy:p101_vo05");
        }
	}

	public GameObject GetHeartGO()
	{
		return mHeartIconGo;
	}

	protected override void OnDoRefresh()
	{
		int levelNo 	= Singleton<GameManager> .Instance.GetHouseLevel ();			//取得臉蛋等級
		int heartNum 	= Singleton<GameManager> .Instance.GetHeartNum ();				//取得當前愛心數量

		float percent = 0.0f;

		if(mLevelNo == 5)
		{
			percent = 1;
		}
		else
		{
			percent = 1.0f * Singleton<GameManager> .Instance.GetLevelUpNum() / Singleton<GameManager> .Instance.GetNeedLevelUpNum ();	//取得當前百分比
		}

		// The level-up particle plays only on the transition into full, e.g. 0.8 then 1.0, not on
		// later refreshes that stay at 1.
		if (mPercent < 1 && percent >= 1)
		{
			mLevelUpParticle.Play ();
		}

		mPercent = percent;

		// Killing the previous tween by id without completing it lets a new refresh start from the
		// bar's current fill, so rapid refreshes do not fight over fillAmount.
		DG.Tweening.DOTween.Kill ("ProgressTo",false);
		DG.Tweening.DOTween.To (()=> mProgressSp.fillAmount, x=> mProgressSp.fillAmount = x, mPercent, 0.2f).SetId ("ProgressTo");

		mNumLbl.text = heartNum.ToString();										//設定愛心數量顯示

		mLevelNo = levelNo;
		mStarSp.spriteName = "levelicon" + mLevelNo;							//設定星星
		mStarSp.MakePixelPerfect();	
	}

	//起始位置,數量,delay
	public float AddHeart(Vector3 startPos, int heartNum, float startDelay = 0)
	{

		// Returns the seconds until the last heart lands. Heart i waits startDelay + i*0.1 s,
		// scales in for 0.1 s, then jumps for 0.8 s to the icon. With startDelay 0 and 3 hearts,
		// the last one ends at 0.2+0.1+0.8 = 1.1 s. A heartNum of 0 or less creates nothing and
		// returns startDelay.
		float totalDuration = startDelay;

		GameObject parentGO = mHeartIconGo.transform.parent.gameObject;
		Vector3 targetPos = mHeartIconGo.transform.position;

		for (int i = 0; i < heartNum; i++) 
		{
			// Each heart is a new sprite under the icon's parent, taken from the progress bar's
			// atlas at depth 99, with its own trail particle child.
			UISprite heartSp = WJNGUITools.AddSprite (parentGO, mProgressSp.atlas, "heart", 99);
			ParticleSystem particle = WJUtils.InstantiatePrefab ("Particles/heartfly", heartSp.gameObject).GetComponent<ParticleSystem>();

			CandyUtils.ResetTransform (particle.gameObject);

			heartSp.transform.position = startPos + new Vector3(0, 0.1f,0);	//初始位置
			heartSp.transform.localScale = Vector3.zero;								//初始大小

			Sequence seq = DOTween.Sequence ();
			seq.AppendInterval (startDelay + i * 0.1f);
			seq.Append (heartSp.transform.DOScale (Vector3.one, 0.1f));				//大小
			seq.AppendCallback(()=>																//特效開始
			{
				particle.Play ();
			});
			// Join starts the jump at the same time as the preceding callback, right after the
			// scale-in, so the trail particle runs during the flight.
			seq.Join (heartSp.transform.DOJump (targetPos, Random.Range (-0.5f, 0.5f), 1, 0.8f));	//飛到icon位置
			seq.AppendCallback(()=>																	//飛到icon位置後執行
			{
				// Counts rise by one per heart on arrival, read and written back through
				// GameManager, so the label advances as each heart lands.
				int newHeartNum = Singleton<GameManager>.Instance.GetHeartNum() + 1;					//愛心數量+1
				Singleton<GameManager>.Instance.SetHeartNum (newHeartNum);							



				int tempLevelUpNum = Singleton<GameManager> .Instance.GetLevelUpNum() + 1;			//在現有等級增加的數量+1
				Singleton<GameManager> .Instance.SetLevelUpNum (tempLevelUpNum);

				// The sprite fades over 0.1 s and is destroyed when the fade completes.
				DOTween.ToAlpha(()=>heartSp.color, x=>heartSp.color = x, 0, 0.1f).OnComplete(()=>Destroy(heartSp.gameObject));
				particle.Stop();
				Dirty();
				Common.PlaySoundEffect ("Common:heartfly");
			});

			totalDuration = Mathf.Max(seq.Duration (), totalDuration);

			// All fly sounds start in this loop at call time, not at each heart's delayed start.
			Common.PlaySoundEffect("Common:fly");				//播放飛的聲音
		}

		return totalDuration;
	}

	//起始位置,數量,delay
	public float AddHeartOnly(Vector3 startPos, int heartNum, float startDelay = 0)
	{

		// Same flight as AddHeart, but arrivals only raise the heart count; the level-up count,
		// and with it the progress bar, stays unchanged.
		float totalDuration = startDelay;

		GameObject parentGO = mHeartIconGo.transform.parent.gameObject;
		Vector3 targetPos = mHeartIconGo.transform.position;

		for (int i = 0; i < heartNum; i++) 
		{
			UISprite heartSp = WJNGUITools.AddSprite (parentGO, mProgressSp.atlas, "heart", 99);
			ParticleSystem particle = WJUtils.InstantiatePrefab ("Particles/heartfly", heartSp.gameObject).GetComponent<ParticleSystem>();

			CandyUtils.ResetTransform (particle.gameObject);

			heartSp.transform.position = startPos + new Vector3(0, 0.1f,0);	//初始位置
			heartSp.transform.localScale = Vector3.zero;								//初始大小

			Sequence seq = DOTween.Sequence ();
			seq.AppendInterval (startDelay + i * 0.1f);
			seq.Append (heartSp.transform.DOScale (Vector3.one, 0.1f));				//大小
			seq.AppendCallback(()=>																//特效開始
			{
				particle.Play ();
			});
			seq.Join (heartSp.transform.DOJump (targetPos, Random.Range (-0.5f, 0.5f), 1, 0.8f));	//飛到icon位置
			seq.AppendCallback(()=>																	//飛到icon位置後執行
			{
				int newHeartNum = Singleton<GameManager>.Instance.GetHeartNum() + 1;					//愛心數量+1
				Singleton<GameManager>.Instance.SetHeartNum (newHeartNum);							//設愛心數量
				DOTween.ToAlpha(()=>heartSp.color, x=>heartSp.color = x, 0, 0.1f).OnComplete(()=>Destroy(heartSp.gameObject));
				particle.Stop();
				Dirty();
				Common.PlaySoundEffect ("Common:heartfly");
			});

			totalDuration = Mathf.Max(seq.Duration (), totalDuration);

			Common.PlaySoundEffect("Common:fly");				//播放飛的聲音
		}

		return totalDuration;
	}

	public void AniInFinish()
	{
		// The null check skips raising the event when nobody has subscribed.
		if (this.OnShowFinish != null)
		{
			this.OnShowFinish ();
		}
	}

	public void AniOutFinish()
	{
		if (this.OnHideFinish != null)
		{
			this.OnHideFinish ();

		}
	}

	public void Show()
	{
		mAnimator.Play ("AniIn");
	}

	public void Hide()
	{
		mAnimator.Play ("AniOut");
	}
}
