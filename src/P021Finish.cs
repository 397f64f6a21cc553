/*
 * Drives the end-of-level screen: it reuses the scene's next button, shows one heart group and the
 * last screenshot, and wires the save, mail and share buttons. Awake must run before Start and
 * FlyHeart because they read heartNum, which Awake takes from GameManager.TempHeartNum. Control
 * runs from OnAniInFinish to PBase.ShowNextBtn, then OnClickNextButton to LevelUI.Show. LevelUI's
 * show-finished event calls FlyHeart, which schedules LevelUI.Hide, and its hide-finished event
 * calls MLevelUI_OnHideFinish to leave the scene. OnDestroy frees GameManager's unwatermarked
 * snapshot texture.
 */
using DG.Tweening;
using UnityEngine;

public class P021Finish : MonoBehaviour
{

    /// <summary>
    /// Set only when an object named PBase exists; the button handlers, the save animation and the
    /// next-button callbacks all call through it.
    /// </summary>
    PBase pbaseScript;
    GameObject mNextBtn;

    Animator mAnimator;

    /// <summary>
    /// Number of hearts earned. It picks the "heart{n}" child group, the children "1".."n" that
    /// FlyHeart flies from, and the "P021:p021_{n}heart" sound played in Start.
    /// </summary>
    int heartNum = 0;

    UITexture mSnapshotTexture;

    GameObject mClipPanel;

    GameObject mLevelUIGo;
    LevelUI mLevelUI;

    void Awake()
    {
        GameObject targetGo = GameObject.Find("PBase");
        if (targetGo)
        {
            pbaseScript = GameObject.Find("PBase").GetComponent<PBase>();
        }
        // The next button is found under another root, "UI Root", and moved under this screen's
        // Screen_TopRight anchor. It is put on the Popup sorting layer at depth 3000 and placed
        // 200 units above its saved local position.
        mNextBtn = CandyUtils.FindGameObject("UI Root", "NextBtn");
        if (mNextBtn)
        {
            GameObject screen_topright = CandyUtils.FindGameObject(this.gameObject, "Screen_TopRight");
            mNextBtn.transform.parent = screen_topright.transform;
            mNextBtn.GetComponent<UIPanel>().sortingLayerName = "Popup";
            mNextBtn.GetComponent<UIPanel>().depth = 3000;
            mNextBtn.transform.localPosition = DataManagerShortcuts.GetSavedLocalPositon(mNextBtn) + new Vector3(0, 200, 0);

            Transform nextBtnTrans = mNextBtn.transform.Find("Next");
            // Clicks on its "Next" child call OnClickNextButton on this component by name through
            // an NGUI EventDelegate.
            nextBtnTrans.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickNextButton"));
        }

        mAnimator = this.gameObject.GetComponent<Animator>();

        // Heart and snapshot setup runs only when PBase exists; otherwise heartNum stays 0.
        if (targetGo)
        {
            heartNum = Singleton<GameManager>.Instance.TempHeartNum;
            // A count of 0 is shown as one heart, so "heart0" is never looked up.
            if (heartNum == 0)
            {
                heartNum = 1;
            }
            GameObject heartGo = CandyUtils.FindGameObject(this.gameObject, "heart" + heartNum);
            heartGo.SetActive(true);

            mSnapshotTexture = CandyUtils.FindGameObject(this.gameObject, "SnapshotTexture").GetComponent<UITexture>();
            mSnapshotTexture.aspectRatio = Camera.main.aspect;
            mSnapshotTexture.SetDimensions(1000, 370);//截屏图片设置找100*37的缩放比  
            WJUtils.GetLastScreenshotTexture2D();
            // The widget shows the most recent screenshot from WJUtils, and MarkAsChanged makes
            // NGUI redraw it with the new texture.
            mSnapshotTexture.mainTexture = WJUtils.GetLastScreenshotTexture2D();
            mSnapshotTexture.MarkAsChanged();
        }
        InitUI();


        //设置屏幕适应刘海屏
        UIAnchor[] arr = GetComponentsInChildren<UIAnchor>();
        for (int i = 0; i < arr.Length; i++)
        {
            HfNGUITools.SetUIAnchorInSafeArea(arr[i]);
        }
    }

    void InitUI()
    {

        // All four buttons share OnButtonClick, which branches on the clicked object's name.
        CandyUtils.FindGameObject(this.gameObject, "Device").GetComponent<NGUIEventDelegate>().OnSingleClick += OnButtonClick;
        CandyUtils.FindGameObject(this.gameObject, "Mail").GetComponent<NGUIEventDelegate>().OnSingleClick += OnButtonClick;
        CandyUtils.FindGameObject(this.gameObject, "Share").GetComponent<NGUIEventDelegate>().OnSingleClick += OnButtonClick;
        CandyUtils.FindGameObject(this.gameObject, "Paper").GetComponent<NGUIEventDelegate>().OnSingleClick += OnButtonClick;

        mClipPanel = CandyUtils.FindGameObject(this.gameObject, "ClipPanel");

        mLevelUIGo = CandyUtils.FindGameObject(this.gameObject, "LevelUILayer");

        mLevelUI = mLevelUIGo.GetComponent<LevelUI>();
        // LevelUI drives the rest of the exit: the end of its show triggers FlyHeart, and the end
        // of its hide leads to the scene change.
        mLevelUI.OnShowFinish += this.FlyHeart;
        mLevelUI.OnHideFinish += MLevelUI_OnHideFinish;

        CandyUtils.AutoSetLabel(this.gameObject);
    }

    private void MLevelUI_OnHideFinish()
    {

        // Clears the current page and the model's clothing before leaving.
        Singleton<GameManager>.Instance.CurrentGameNumber = PageNumber.None;
        Singleton<GameManager>.Instance.CurrentModelCloth = 0;

        // Two PlayerPrefs flags count finishes. The first finish sets firstFinishGame, the second
        // sets secondFinishGame, and later finishes leave both as they are.
        if (PlayerPrefs.GetInt("firstFinishGame", 0) == 0)
        {
            PlayerPrefs.SetInt("firstFinishGame", 1);
        }
        else if (PlayerPrefs.GetInt("secondFinishGame", 0) == 0)
        {
            PlayerPrefs.SetInt("secondFinishGame", 1);
        }
        // Free-mode games go to the P102 scene; every other game type goes to P101.
        if (Singleton<GameManager>.Instance.GetGameInfo().gameType == GameType.Free)
        {
            LoadingScene.GotoScene(Singleton<GameManager>.Instance.GetSceneName(PageNumber.P102), "Loading2", 1f);
        }
        else
        {//返回读本界面
            LoadingScene.GotoScene(Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101), "Loading2", 1f);
        }
    }

    /// <summary>
    /// Plays a fly-into-the-button effect for Device and Paper, and does the actual save only when
    /// the effect ends.
    /// </summary>
    void SavePhotoAni(GameObject clickBtnGo)
    {//点击保存动画  
        pbaseScript.SetSceneTouchEnable(false);//禁止点击  

        string clickName = clickBtnGo.name;
        // A clone of the clip panel, with the same parent, position and scale, is animated so the
        // original stays in place for later clicks. Sorting order 20 draws the clone above the
        // rest.
        GameObject newClipPanel = Instantiate(mClipPanel);
        newClipPanel.transform.parent = mClipPanel.transform.parent;
        newClipPanel.transform.position = mClipPanel.transform.position;
        newClipPanel.transform.localScale = mClipPanel.transform.localScale;

        newClipPanel.GetComponent<UIPanel>().sortingOrder = 20;
        newClipPanel.GetComponent<UIPanel>().useSortingOrder = true;

        // For 1 second the clone moves to the clicked button while it shrinks to zero and rotates
        // to 100 degrees on z.
        Sequence tw = DOTween.Sequence();
        tw.Append(newClipPanel.transform.DOMove(clickBtnGo.transform.position, 1.0f));
        tw.Join(newClipPanel.transform.DOScale(Vector3.zero, 1.0f));
        tw.Join(newClipPanel.transform.DOLocalRotate(new Vector3(0, 0, 100), 1.0f));
        tw.OnComplete(() =>
        {
            ParticleSystem ps = CandyUtils.ShowParticles("Particles/correctsmall_UI", clickBtnGo, -1.0f);
            ps.GetComponent<Renderer>().sortingLayerName = "Popup";
            // clickName was read before the tween started, so the branch uses the button that
            // began this animation.
            if (clickName == "Device")
            {
                WJUtils.UmengEvent("photosave", Singleton<GameManager>.Instance.GetSceneName(pbaseScript.GetPageNumPublic()));
                WJUtils.SaveLastScreenshotToSystemAlbum("SuperheroCandy");

            }
            else if (clickName == "Paper")
            {
                WJUtils.UmengEvent("photoalbum", Singleton<GameManager>.Instance.GetSceneName(pbaseScript.GetPageNumPublic()));
                Singleton<GameManager>.Instance.SaveTextureToPaper();
            }
            Common.PlaySoundEffect("P021:p021_save");
            // The clone is destroyed and touch restored only here, so scene touch stays off for
            // the full second.
            Destroy(newClipPanel);
            pbaseScript.SetSceneTouchEnable(true);//恢复点击                          
        });
    }

    void OnButtonClick(NGUIEventDelegate sender)
    {
        string clickName = sender.name;

        // Device and Paper only start SavePhotoAni. Mail and Share act at once with the result of
        // WJUtils.SaveLastScreenshot(false). Any other name does nothing.
        if (clickName == "Device")
        {
            Common.PlaySoundEffect("Common:button");
            SavePhotoAni(sender.gameObject);

        }
        else if (clickName == "Mail")//发送邮箱  
        {
            WJUtils.UmengEvent("photoemail", Singleton<GameManager>.Instance.GetSceneName(pbaseScript.GetPageNumPublic()));
            Common.PlaySoundEffect("Common:button");
            WJUtils.SendEMail("|超能小特工糖糖!|找到一个很好玩的儿童游戏，赶快下载下来玩玩吧!\n\n 这是下载地址: http://appstore.huawei.com/app/YOUR_APP_ID|" + WJUtils.SaveLastScreenshot(false));
        }
        else if (clickName == "Share")//分享到facebook  
        {
            Common.PlaySoundEffect("Common:button");
            WJUtils.UmengEvent("photoshare", Singleton<GameManager>.Instance.GetSceneName(pbaseScript.GetPageNumPublic()));
            WJUtils.SharePhoto(WJUtils.SaveLastScreenshot(false), string.Empty, "YOUR_FACEBOOK_APP_ID");
        }
        else if (clickName == "Paper")
        {
            Common.PlaySoundEffect("Common:button");
            SavePhotoAni(sender.gameObject);
        }
    }

    public void OnClickNextButton()
    {
        // Hides PBase's next button so it can't be pressed again while LevelUI shows.
        pbaseScript.HideNextBtn();
        Common.PlaySoundEffect("Common:button");
        pbaseScript.UmengGameFinish();
        mLevelUI.Show();
    }

    /// <summary>
    /// Each AddHeart call receives one child's world position and the running time, and returns the
    /// new time. For example, with 2 hearts t goes 0 → t1 → t2, and Hide is invoked t2 + 1 seconds
    /// later; the exit animation starts at once.
    /// </summary>
    public void FlyHeart()
    {

        GameObject heartBase = CandyUtils.FindGameObject("FinishUiRoot/Screen_Center", "heart" + heartNum);
        float t = 0;
        for (int i = 1; i <= heartNum; i++)
        {
            GameObject target = CandyUtils.FindGameObject(heartBase, "" + i);
            Vector3 heartPos = target.transform.position;
            t = mLevelUI.AddHeart(heartPos, 1, t);
        }
        mLevelUI.Invoke("Hide", t + 1);
        mAnimator.Play("UI Root@FinishOut");
    }

    public void OnAniInFinish()
    {
        // PBase is asked to show the button only if Awake found it.
        if (mNextBtn)
        {
            pbaseScript.ShowNextBtn();
        }
    }

    void Start()
    {
        WJUtils.HideAds();

        // Plays the entry sound, then the heart-count sound (for example "P021:p021_3heart" for 3)
        // with the entry clip's length as its second argument. If the entry effect can't be found,
        // no heart sound plays.
        int soundid = Common.PlaySoundEffect("P021:p021_finishin");
        WJSound2D.PlayingEffectInfo effectInfo = WJSound2D.FindEffect(soundid);
        if (effectInfo != null)
        {
            float length = effectInfo.Source.clip.length;
            Common.PlaySoundEffect("P021:p021_" + heartNum + "heart", length);
        }

    }

    void OnDestroy()
    {
        // The unwatermarked snapshot is held by GameManager, which outlives this screen, so it is
        // destroyed and its reference cleared here.
        Destroy(Singleton<GameManager>.Instance.lastSnapShotNoWatermark);
        Singleton<GameManager>.Instance.lastSnapShotNoWatermark = null;
    }
}
