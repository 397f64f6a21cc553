/*
 * Drives the home title page. SuperAwake creates the home toolbar off-screen, picks the Chinese or
 * default title tracks of the Art timeline, and plays it. SuperStart shrinks the start button to
 * zero scale and hooks its click. Once loading finishes, the page polls the timeline and, when it
 * stops, shows the start button, toolbar and more-game button. Tapping start plays a particle
 * burst, blocks touches and loads the P101 scene through the Loading2 transition.
 */
using UnityEngine;
using UnityEngine.Playables;
using Spine.Unity;
using Spine;
using DG.Tweening;
using UnityEngine.Timeline;

public class P201Scene : PBase
{
    HomeToolbar homeToolbar;
    SkeletonAnimation titleSk;
    GameObject startBtn;

    PlayableDirector playable;

    protected override void SuperAwake()
    {
        GameObject goToolbar = Common.InstantiateDump("UI/GeneralUI/Prefabs/HomeToolbar", GameObject.Find("UI Root"), true);
        homeToolbar = goToolbar.GetComponent<HomeToolbar>();
        // The toolbar is moved out now and brought back in once the intro has finished.
        homeToolbar.MoveOut();

        titleSk =  GameObject.Find("title").GetComponent<SkeletonAnimation>();
        base.SuperAwake();
        playable = (GameObject.Find("Art")).GetComponent<PlayableDirector>();
        
        var myTimeline = playable.playableAsset as TimelineAsset;
        if(CandyUtils.IsChinese())
        {
            // Only tracks with these four names change: the _cn pair is unmuted and the default
            // pair muted, and the else branch below does the reverse.
            foreach(var track in myTimeline.GetOutputTracks())
            {
                if(track.name == "titleState_cn")
                {
                    track.muted = false;
                }
                else if(track.name == "title_active_cn")
                {
                    track.muted = false;
                }
                if(track.name == "titleState")
                {
                    track.muted = true;
                }
                else if(track.name == "title_active")
                {
                    track.muted = true;
                }
            }
        }
        else
        {
            foreach(var track in myTimeline.GetOutputTracks())
            {
                if(track.name == "titleState")
                {
                    track.muted = false;
                }
                else if(track.name == "title_active")
                {
                    track.muted = false;
                }
                if(track.name == "titleState_cn")
                {
                    track.muted = true;
                }
                else if(track.name == "title_active_cn")
                {
                    track.muted = true;
                }
            }
        }
        
        playable.Play();
        
        Common.PlaySoundEffect("Homepage:homepage01", 0.5f);
    }

    void OnStartClick(NGUIEventDelegate sender)
    {
        // The whole start sequence runs only when WJUtils.CanClick returns true for the "start"
        // key with 2.0.
        if(WJUtils.CanClick("start", 2.0f))
        {
            WJUtils.HideHuaweiSignInButton();
            ParticleSystem ps = CandyUtils.FindGameObject("frontLayer", "p201_start").GetComponent<ParticleSystem>();
            ps.Play();

            // Touch is disabled before the scene change, so no further taps reach this page while
            // it loads.
            SetSceneTouchEnable(false);
            Common.PlaySoundEffect("Homepage:homepage02");
            WJUtils.ShowChartboostOnPlayButton();
            LoadingScene.GotoScene(Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101), "Loading2", 1f);

        }
    }
    protected override void SuperStart()
    {
        base.SuperStart();
        startBtn = CandyUtils.FindGameObject("frontLayer", "start");
        startBtn.transform.localScale = Vector3.zero;

        NGUIEventDelegate eventDelegate = startBtn.AddComponent<NGUIEventDelegate>();
        eventDelegate.OnSingleClick  += OnStartClick;
    }

    void CheckTimelineFinish()
    {
        // Polled by InvokeRepeating, and the first non-playing state cancels the polling, so this
        // path shows the button, toolbar and more-game button once.
        if(playable.state != PlayState.Playing)
        {
            base.CancelInvoke("CheckTimelineFinish");
            startBtn.SetActive(true);

            homeToolbar.MoveIn();
            ShowMoreGameButton();
        }
    }

    void TitleSkComplete(TrackEntry trackEntry)
    {
        // On aniIn completing, the button grows to scale 1 while turning 360 degrees about its
        // local axis in 0.5 s. It then loops forever through a 0.8 s squash-and-stretch made of
        // four 0.2 s steps.
        if(trackEntry.Animation.Name == "aniIn")
        {
            homeToolbar.MoveIn();
            ShowMoreGameButton();
            Sequence se = DOTween.Sequence();
            se.Append(startBtn.transform.DOScale(1, 0.5f).SetEase(Ease.InSine));
            se.Insert(0, startBtn.transform.DORotate(new Vector3(0, 0, 360), 0.5f, RotateMode.LocalAxisAdd));
            se.OnComplete(()=>{
                Sequence se1 = DOTween.Sequence();
                se1.Append(startBtn.transform.DOScale(new Vector3(1.03f, 0.97f, 1), 0.2f).SetEase(Ease.Linear));
                se1.Append(startBtn.transform.DOScale(new Vector3(1, 1, 1), 0.2f)).SetEase(Ease.Linear);
                se1.Append(startBtn.transform.DOScale(new Vector3(0.97f, 1.03f, 1), 0.2f).SetEase(Ease.Linear));
                se1.Append(startBtn.transform.DOScale(new Vector3(1, 1, 1), 0.2f).SetEase(Ease.Linear));
                se1.SetLoops(-1);
                se1.SetEase(Ease.Linear);
            });
        }
    }
    protected override void SuperDestroy()
    {
        // The native more-game button is hidden before teardown, so it is removed when leaving
        // this page.
        WJUtils.HideMoreGameButton();
        base.SuperDestroy();
    }
    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
        WJUtils.ShowHuaweiSignInButton();
        // The first check runs one second after loading, then every 0.02 s until
        // CheckTimelineFinish cancels it.
        InvokeRepeating("CheckTimelineFinish", 1, 0.02f);
    }
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P201;
    }

    void ShowMoreGameButton()
    {
        WJUtils.ShowMoreGameButton(-1, -1, 74, 74, "100300423", "market://search?q=lorvaria&c=apps", '1', false);
    }
}
