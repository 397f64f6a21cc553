/*
 * Gives every page a fixed life cycle. Unity's Awake, Start and OnDestroy call the virtual
 * SuperAwake, SuperStart and SuperDestroy, and OnFinishLoading runs once LoadingScene stops
 * loading. SuperAwake registers a default Battle game when none is set, finds the next button,
 * game menu and watermark under UI Root, and starts the background music. Games call CheckGameLock
 * to reach GameRealStart, which waits on a one-second poll while the pack is locked; FinishGame
 * ends a game once and hands control to GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

// Base of every page script (the "PBase" object of a scene): its life cycle hooks, next button, game menu,
// photos taken during play, snapshots, the pack lock and how a game ends.
public abstract class PBase : MonoBehaviour
{
    private const int MAX_PHOTO_COUNT = 3;
    private static readonly Vector3 NEXT_BTN_HIDE_OFFSET = new Vector3(0, 200, 0);

    protected GameObject mGameMenu;
    protected GameObject mNextBtn;
    protected GameObject mSnapshotWaterMark;

    private int mPhotoCount;
    /// <summary>
    /// Set by FinishGame; after that, next button clicks and further FinishGame calls do nothing.
    /// </summary>
    private bool mIsGameFinished;
    /// <summary>
    /// True while CheckGameUnlock is polling, so a second CheckGameLock opens no second popup and
    /// starts no second poll.
    /// </summary>
    private bool mIsWaitingUnlock;
    /// <summary>
    /// Holds the cameras and event systems this page turned off, so enabling turns back on only
    /// those.
    /// </summary>
    private readonly List<Behaviour> mDisabledTouch = new List<Behaviour>();

    void Awake()
    {
        SuperAwake();
    }

    void Start()
    {
        SuperStart();
        // Started after SuperStart, so OnFinishLoading always runs after it, in the same frame
        // when nothing is loading.
        StartCoroutine(WaitLoadingFinish());
    }

    void OnDestroy()
    {
        SuperDestroy();
    }

    protected abstract PageNumber GetPageNum();

    public PageNumber GetPageNumPublic()
    {
        return GetPageNum();
    }

    protected virtual void SuperAwake()
    {
        GameManager gm = Singleton<GameManager>.Instance;
        // Menu pages (None, P101, P102, P201) and P031 never get game info set here.
        if (gm.GetGameInfo() == null && !IsMenuPage() && GetPageNum() != PageNumber.P031) // the doll page is no game
        {
            gm.SetGameInfo(GetPageNum(), GameType.Battle);
        }

        GameObject uiRoot = GameObject.Find("UI Root");
        if (uiRoot)
        {
            mGameMenu = uiRoot.FindGameObjectByNameInAllChildren("GameMenu");
            mNextBtn = uiRoot.FindGameObjectByNameInAllChildren("NextBtn");
            mSnapshotWaterMark = uiRoot.FindGameObjectByNameInAllChildren("SnapshotWaterMark");
        }
        if (mNextBtn)
        {
            // The next button waits above the screen until ShowNextBtn.
            mNextBtn.SaveCurrentLocalPosition();
            // The position is saved first so ShowNextBtn and HideNextBtn can move between it and
            // 200 units above it.
            mNextBtn.transform.localPosition = mNextBtn.GetSavedLocalPositon() + NEXT_BTN_HIDE_OFFSET;
            Transform next = mNextBtn.transform.Find("Next");
            if (next && next.GetComponent<UIButton>())
            {
                next.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnNextButtonClick));
            }
        }
        if (mGameMenu)
        {
            foreach (UIButton button in mGameMenu.GetComponentsInChildren<UIButton>(true))
            {
                button.onClick.Add(new EventDelegate(OnGameMenuButtonClick));
            }
        }
        if (mSnapshotWaterMark)
        {
            mSnapshotWaterMark.SetActive(false);
        }
        // Removed again in SuperDestroy; an override of SuperDestroy has to call base to drop this
        // static handler.
        LBSnapshot.OnSnapshotClose += OnNotifySnapshotClose;

        Common.PlayBackground(IsMenuPage() ? "BGM:bgm1" : "BGM:bgm2");
        WJSound2D.ResumeBackgroundMusic();
    }

    protected virtual void SuperStart()
    {
    }

    protected virtual void SuperDestroy()
    {
        LBSnapshot.OnSnapshotClose -= OnNotifySnapshotClose;
        CancelInvoke("CheckGameUnlock");
    }

    // Runs once the loading transition that brought this page in has ended.
    protected virtual void OnFinishLoading()
    {
    }

    private IEnumerator WaitLoadingFinish()
    {
        // Checks again every frame while loading is still going on.
        while (LoadingScene.IsLoading)
        {
            yield return null;
        }
        OnFinishLoading();
    }

    private bool IsMenuPage()
    {
        PageNumber page = GetPageNum();
        return page == PageNumber.None || page == PageNumber.P101 || page == PageNumber.P102 || page == PageNumber.P201;
    }

    public void GotoScene(string sceneName, string loadingSceneName = "Loading2", float loadingWait = 1f)
    {
        LoadingScene.GotoScene(sceneName, loadingSceneName, loadingWait);
    }

    protected void HideAds()
    {
        WJUtils.HideAds();
    }

    // Turns off the NGUI cameras and event systems of the open scenes, and back on.
    public void SetSceneTouchEnable(bool enable)
    {
        // Enabling restores exactly the behaviours recorded on the last disable and then forgets
        // them; anything turned off elsewhere stays off.
        if (enable)
        {
            foreach (Behaviour behaviour in mDisabledTouch)
            {
                if (behaviour) behaviour.enabled = true;
            }
            mDisabledTouch.Clear();
            return;
        }
        List<Behaviour> touchParts = new List<Behaviour>(FindObjectsOfType<UICamera>());
        touchParts.AddRange(FindObjectsOfType<EventSystem>());
        foreach (Behaviour behaviour in touchParts)
        {
            // Only behaviours still enabled are recorded, so a repeated disable adds nothing
            // twice.
            if (behaviour.enabled)
            {
                behaviour.enabled = false;
                mDisabledTouch.Add(behaviour);
            }
        }
    }

    #region Next button and game menu
    public void ShowNextBtn()
    {
        if (!mNextBtn) return;
        mNextBtn.SetActive(true);
        // Killed first so a running hide tween cannot finish at the hidden place.
        mNextBtn.transform.DOKill();
        mNextBtn.transform.DOLocalMove(mNextBtn.GetSavedLocalPositon(), 0.3f).SetEase(Ease.OutBack);
    }

    public void HideNextBtn()
    {
        if (!mNextBtn) return;
        mNextBtn.transform.DOKill();
        mNextBtn.transform.DOLocalMove(mNextBtn.GetSavedLocalPositon() + NEXT_BTN_HIDE_OFFSET, 0.3f);
    }

    private void OnNextButtonClick()
    {
        if (!mIsGameFinished)
        {
            OnClickNextButton();
        }
    }

    protected virtual void OnClickNextButton()
    {
        HideNextBtn();
    }

    // Game menu: "home" leaves the game, "camera" takes a snapshot.
    private void OnGameMenuButtonClick()
    {
        string name = UIButton.current.name;
        if (name == "home")
        {
            Common.PlaySoundEffect("Common:button");
            GameManager.GameInfo info = Singleton<GameManager>.Instance.GetGameInfo();
            // Home leads to P101 from games, to P201 from menu pages, and to P102 from a Training
            // game.
            PageNumber back = PageNumber.P101;
            if (IsMenuPage()) back = PageNumber.P201;
            else if (info != null && info.gameType == GameType.Training) back = PageNumber.P102;
            GotoScene(Singleton<GameManager>.Instance.GetSceneName(back));
        }
        else if (name == "camera")
        {
            DoSnapshot();
        }
    }
    #endregion

    #region Game flow
    public void UmengGameFinish()
    {
        WJUtils.UmengEvent("gamefinish", Singleton<GameManager>.Instance.GetSceneName(GetPageNum()));
    }

    // Ends the game once: P002 goes on to its finish page; others mark the game finished and go where its type ends.
    public void FinishGame()
    {
        if (mIsGameFinished) return;
        mIsGameFinished = true;
        HideNextBtn();
        GameManager gm = Singleton<GameManager>.Instance;
        // P002 returns before the game counter and the game status are touched.
        if (GetPageNum() == PageNumber.P002)
        {
            GotoScene(gm.GetSceneName(PageNumber.P002_1));
            return;
        }
        // gameInCount counts finished games other than P002 and is kept across sessions.
        PlayerPrefs.SetInt("gameInCount", PlayerPrefs.GetInt("gameInCount", 0) + 1);
        GameManager.GameInfo info = gm.GetGameInfo();
        if (info != null)
        {
            info.gameStatus = GameManager.GameStatus.Finish;
            gm.PlayOrFinishGame();
        }
    }

    public bool IsGameLock()
    {
        return !Singleton<GameManager>.Instance.IsGameFree(GetPageNum());
    }

    // Starts the game for real when its pack is open; otherwise shows the lock panel and starts once it opens.
    public void CheckGameLock()
    {
        if (!IsGameLock())
        {
            GameRealStart();
            return;
        }
        if (mIsWaitingUnlock) return;
        mIsWaitingUnlock = true;
        SceneLockPanel.Popup(Singleton<GameManager>.Instance.GetLockKey(GetPageNum()));
        // Checks every second, starting one second from now, until the pack is free.
        InvokeRepeating("CheckGameUnlock", 1f, 1f);
    }

    private void CheckGameUnlock()
    {
        if (IsGameLock()) return;
        CancelInvoke("CheckGameUnlock");
        mIsWaitingUnlock = false;
        SceneLockPanel panel = FindObjectOfType<SceneLockPanel>();
        // Any open lock panel is hidden before the game starts.
        if (panel) panel.Hide(null, true);
        GameRealStart();
    }

    protected virtual void GameRealStart()
    {
    }
    #endregion

    #region Photos and snapshot
    // Up to three photos a game; each one is a heart on the finish page.
    public bool CheckCanTakePhoto()
    {
        return mPhotoCount < MAX_PHOTO_COUNT;
    }

    public void TakePhotoInGame()
    {
        if (!CheckCanTakePhoto()) return;
        mPhotoCount++;
        GameManager gm = Singleton<GameManager>.Instance;
        // The heart count never drops and stays at most 3: with TempHeartNum 1, a second photo
        // makes it 2.
        gm.TempHeartNum = Mathf.Min(MAX_PHOTO_COUNT, Mathf.Max(gm.TempHeartNum, mPhotoCount));
        Common.PlaySoundEffect("Common:camera");
        WJUtils.CaptureScreen(Camera.main, true, -1);
    }

    protected virtual void DoSnapshot()
    {
        OnNotifySnapshotBefore();
        Sequence seq = DOTween.Sequence();
        // The 0.04 second wait gives OnNotifySnapshotBefore time to change the scene before the
        // capture.
        seq.AppendInterval(0.04f);
        seq.AppendCallback(() =>
        {
            WJSound2D.PlayEffectOneShot("camera");
            WJUtils.CaptureScreen(Camera.main, false, -1);
            // Once the watermark is applied, the callback shows the snapshot, hides the watermark
            // again and logs the event.
            WJUtils.AppendWatermarkTemplate(mSnapshotWaterMark, (Texture2D tex) =>
            {
                OnNotifySnapshotAfter();
                LBSnapshot.Current.ShowSnapshot(tex);
                if (mSnapshotWaterMark) mSnapshotWaterMark.SetActive(false);
                WJUtils.UmengEvent("useCamera");
            }, 0.1f, -10);
        });
    }

    protected virtual void OnNotifySnapshotBefore()
    {
    }

    protected virtual void OnNotifySnapshotAfter()
    {
    }

    protected virtual void OnNotifySnapshotClose()
    {
    }
    #endregion
}
