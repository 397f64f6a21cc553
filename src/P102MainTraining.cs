/*
 * Runs the training level-select page, where twelve game icons sit on a horizontal NGUI scroll
 * view and each one launches its game in training mode. SuperAwake reads the GameManager's current
 * game info to tell whether the page was reached by finishing a training game. It then wires the
 * icons, sizes the scroll panel, and either restores the saved scroll position or plays the intro
 * scroll. Clicking an icon saves the scroll x into PlayerPrefs so the next visit can restore it.
 * After a finished game, touch stays off until OnFinishLoading has flown a heart from that game's
 * icon.
 */
using UnityEngine;
using DG.Tweening;

public class P102MainTraining : PBase
{
    LevelUI mLevelUI;
    Animator mAnimator;
    bool isLoadWithFinishGame = false;

    UIScrollView scrollView;
    UIWidget mTouchMask;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P102;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        mLevelUI = CandyUtils.FindGameObject("UI Root", "LevelUILayer").GetComponent<LevelUI>();
        mAnimator = CandyUtils.FindGameObject("UI Root","gameIcon").GetComponent<Animator>();
        // Must be read here, before the branch below and before OnFinishLoading relies on it.
        isLoadWithFinishGame = CheckIsFinishGame();
        InitUI();

        scrollView = CandyUtils.FindGameObject("UI Root","Scroll View").GetComponent<UIScrollView>();
        mTouchMask = CandyUtils.FindGameObject("UI Root","TouchMask").GetComponent<UIWidget>();
        // Panel width follows a 768-unit height with the aspect capped at 2.0: 1920x1080 gives
        // 1.777*768 = 1365, while 2436x1125 (2.165) is capped to 2.0*768 = 1536.
        float aspect = (float)Screen.width/(float)Screen.height;
        float maxAspect = 2.0f;
        int width = 0;
        if(aspect > maxAspect)
        {
            width = (int)(maxAspect*768);
        }
        else
        {
            width = (int)(aspect*768);
        }
        scrollView.GetComponent<UIPanel>().SetRect(0,0, width, 768);
        mTouchMask.width = width;

        if(isLoadWithFinishGame)
        {
            Vector3 tempV3 = scrollView.transform.localPosition;
            tempV3.x = PlayerPrefs.GetFloat("P102ScrollViewPosx", 0);
            Vector2 vt = scrollView.GetComponent<UIPanel>().clipOffset;
            // The clip offset moves opposite to the panel, so the visible region shows the saved
            // scroll position.
            vt.x = -tempV3.x;
            scrollView.transform.localPosition = tempV3;
            scrollView.GetComponent<UIPanel>().clipOffset = vt;
            SetSceneTouchEnable(false);
        }
        else if(Singleton<GameManager>.Instance.PrevPageNumber == PageNumber.P101)
        {
            mAnimator.Play("gameIcon@intro");
            WJNGUITools.ScrollViewAutoScroll(scrollView, 5.0f, 0.5f);
        }
        else
        {
            Vector3 tempV3 = scrollView.transform.localPosition;
            tempV3.x = PlayerPrefs.GetFloat("P102ScrollViewPosx", 0);
            Vector2 vt = scrollView.GetComponent<UIPanel>().clipOffset;
            vt.x = -tempV3.x;
            scrollView.transform.localPosition = tempV3;
            scrollView.GetComponent<UIPanel>().clipOffset = vt;
        }
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
        if(isLoadWithFinishGame)
        {
            FinishLastGame();
        }
    }

    void InitUI()
    {
        for(int i=1; i<=12; ++i)
        {
            // Icon objects are named gameIcon01 to gameIcon12, and icon i stands for the
            // PageNumber whose value is i.
            GameObject go = CandyUtils.FindGameObject("UI Root", string.Format("gameIcon{0:00}", i));
            GameObject goLock = CandyUtils.FindGameObject(go, "lock");
            if(Singleton<GameManager>.Instance.IsGameFree((PageNumber)i))
            {
                goLock.SetActive(false);
            }

            NGUIEventDelegate eventDelegate = go.AddComponent<NGUIEventDelegate>();
            eventDelegate.OnSingleClick += OnGameIconClick;
        }
    }

    void OnGameIconClick(NGUIEventDelegate sender)
    {
        string name = sender.name;
        // Recovers the page number from the last two characters of the icon name, e.g. gameIcon07
        // gives 7.
        int num = int.Parse(name.Substring(name.Length-2, 2));
        Common.PlaySoundEffect("Common:click_normal");

        SetSceneTouchEnable(false);
        PlayerPrefs.SetFloat("P102ScrollViewPosx", scrollView.transform.localPosition.x);
        Singleton<GameManager>.Instance.SetGameInfo((PageNumber)num, GameManager.GameType.Training);
        Singleton<GameManager>.Instance.PlayOrFinishGame();
    }

    bool CheckIsFinishGame()
    {
        GameManager.GameInfo info = Singleton<GameManager>.Instance.GetGameInfo();
        if(info == null)
        {
            return false;
        }

        if(info.gameType == GameManager.GameType.Training && info.gameStatus == GameManager.GameStatus.Finish)
        {
            return true;
        }

        return false;
    }

    void FinishLastGame()
    {
        GameManager.GameInfo info = Singleton<GameManager>.Instance.GetGameInfo();
        PageNumber num = info.currentPageNumber;
        // P011_1 has no icon of its own, so the heart starts from the P011 icon.
        if(num == PageNumber.P011_1)
        {
            num = PageNumber.P011;
        }
        // Marking the game Delete stops CheckIsFinishGame from treating it as just finished on
        // later visits.
        info.gameStatus = GameManager.GameStatus.Delete;

        GameObject go = CandyUtils.FindGameObject("UI Root", string.Format("gameIcon{0:00}", (int)num));
        Vector3 pos = go.transform.position;
        // AddHeart returns a duration, and touch is re-enabled only after that delay.
        float t = mLevelUI.AddHeart(pos, 1, 0);
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(t);
        seq.AppendCallback(()=>{
            SetSceneTouchEnable(true);});
    }
}
