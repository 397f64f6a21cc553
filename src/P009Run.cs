/*
 * Runs the level. It scrolls a three-layer parallax background and spawns blocks and speed pickups
 * on a beat timeline read from a text asset. It also fills a progress bar in step with the song
 * and ends the level when the bar is full. Each spawn is scheduled early by the time the item
 * needs to travel from the spawn point to the hint circle, so the item arrives on its beat.
 * runSpeed is public, and the candy changes it on hits and pickups, which changes both the scroll
 * speed and the spawn timing. The CanPlayP009 preference and the PBase lock checks decide whether
 * play starts at once or waits for GameRealStart.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class P009Run : PBase
{
    public GameObject[] moveItem;
    public GameObject Finish;
    public GameObject Slider;

    GameObject bgFast;
    GameObject bgSlow1;
    GameObject bgSlow2;
    GameObject itemsLayer;
    GameObject candyObj;
    Transform fast1;
    Transform fast2;
    Transform slow1_1;
    Transform slow1_2;
    Transform slow2_1;
    Transform slow2_2;
    Transform mCandyIcon;
    Vector3 startPos1;
    Vector3 mCandyIconPos;
    UISprite sliderBar;
    UISprite loadingWhite;
    public TextAsset[] ta;
    /// <summary>
    /// Beat times in seconds, in play order. mSpeedUpIndex holds the positions in this list that
    /// spawn a speed pickup.
    /// </summary>
    List<float> timeLine = new List<float>();
    List<int> mSpeedUpIndex = new List<int>();
    /// <summary>
    /// Distance moved in world units per fixed step. The scrolling, the items layer and
    /// CountReduceTime all read it.
    /// </summary>
    public float runSpeed = 0;
    [HideInInspector]
    public float totalTime;
    float sliderSpeed;
    float mCandyIconSpeed;
    float endTime;
    float mDistance;
    float nextTime;
    int showItemsNum = 0;
    int mMusicIndex = 0;
    int m_speedUpIndex;
    string mMusicName;
    bool endGame;
    [HideInInspector]
    public bool canMove;
    bool mCanShowItems = true;
    [HideInInspector]
    public bool mGameIsLock = true;
    public float mEffectSpeed1;
    public float mEffectSpeed2;
    public Camera mCamera;

    protected override void SuperAwake()
    {
        base.SuperAwake();
        WJSound2D.PauseBackgroundMusic();
        itemsLayer = CandyUtils.FindGameObject("Art", "ItemsLayer");
        bgFast = CandyUtils.FindGameObject("Art", "bgFast");
        bgSlow1 = CandyUtils.FindGameObject("Art", "bgSlow1");
        bgSlow2 = CandyUtils.FindGameObject("Art", "bgSlow2");
        fast1 = bgFast.transform.Find("fast1");
        fast2 = bgFast.transform.Find("fast2");
        slow1_1 = bgSlow1.transform.Find("slow1_1");
        slow1_2 = bgSlow1.transform.Find("slow1_2");
        slow2_1 = bgSlow2.transform.Find("slow2_1");
        slow2_2 = bgSlow2.transform.Find("slow2_2");

        float HScreenSize = Screen.width;//宽   
        float VScreenSize = Screen.height;//高 
        // Scales the spawn x by 0.5625 divided by (height / width). At 1920×1080 the factor is 1,
        // and at 1024×768 it is 0.75, so items spawn closer on narrower screens.
        startPos1 = new Vector3(itemsLayer.transform.position.x * 0.5625f / (VScreenSize / HScreenSize), itemsLayer.transform.position.y, itemsLayer.transform.position.z);
        itemsLayer.transform.position = startPos1;
        sliderBar = Slider.transform.Find("progressbar/progressbar2").GetComponent<UISprite>();
        mCandyIcon = Slider.transform.Find("progressbar/candyicon");
        mCandyIconPos = mCandyIcon.localPosition;
        loadingWhite = CandyUtils.FindGameObject("UI Root", "LoadingWhite").GetComponent<UISprite>();
        candyObj = CandyUtils.FindGameObject("Art", "candy");
        // The lock stays on unless the key exists and PBase reports the game unlocked.
        if (PlayerPrefs.HasKey("CanPlayP009"))
        {
            if (!IsGameLock())
            {
                mGameIsLock = false;
            }
        }
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        // Alternates between the two songs on each visit. The stored index picks the song, the
        // effect speed and the timeline asset, then flips for next time.
        mMusicIndex = PlayerPrefs.GetInt("mLastMusicIndex", 0);
        if (mMusicIndex == 0)
        {
            P009Candy.instance.mEffectSpeed = mEffectSpeed1;
            mMusicName = "BGM:p009_song1";
            ZWBackgroundMusic.instance.FindClip(mMusicName);
            PlayerPrefs.SetInt("mLastMusicIndex", 1);
        }
        else
        {
            P009Candy.instance.mEffectSpeed = mEffectSpeed2;
            mMusicName = "BGM:p009_song2";
            ZWBackgroundMusic.instance.FindClip(mMusicName);
            PlayerPrefs.SetInt("mLastMusicIndex", 0);
        }
        LoadTime();
        Music();
        StartCoroutine(StartGame());
    }

    IEnumerator StartGame()
    {
        Common.PlaySoundEffect("P009:p009_motor");
        Common.PlaySoundEffect("Monkey:laugh");
        yield return new WaitForSeconds(2.5f);
        candyObj.GetComponent<Animator>().Play("aniIdle");
        Slider.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        // In tutorial mode the candy runs at once. Otherwise GameLock decides whether to hold the
        // candy idle.
        if (Singleton<GameManager>.Instance.p009Tip)
        {
            canMove = true;
            candyObj.GetComponent<Animator>().Play("aniRun");
        }
        else
        {
            GameLock();
        }
        GameObject hit = CandyUtils.FindGameObject("Art", "hintcircle");
        // Travel distance from the spawn point to the hint circle. CountReduceTime uses it to
        // schedule spawns early.
        mDistance = Vector3.Distance(hit.transform.position, startPos1);
        CountReduceTime();
        // The tap handler is added only after this wait, so taps during the intro are not handled.
        yield return new WaitForFixedUpdate();
        NGUIEventDelegate click = CandyUtils.FindGameObject("UI Root", "ClickScreen").AddComponent<NGUIEventDelegate>();
        click.OnTouchBegin += ClickScreenEvent;
    }

    public void InvokeGameLock()
    {
        Invoke("GameLock", 0.5f);
    }

    void GameLock()
    {
        CheckGameLock();
        // When locked, or when the key is missing, this turns the mGameIsLock flag off but stops
        // the movement and leaves the candy idle until GameRealStart.
        if (!PlayerPrefs.HasKey("CanPlayP009") || IsGameLock())
        {
            mGameIsLock = false;
            canMove = false;
            candyObj.GetComponent<Animator>().Play("aniIdle");
        }
    }

    protected override void GameRealStart()
    {
        // First unlock: the key is saved, spawned items are cleared, and the method calls itself
        // again 1 s later. That second call now takes the else branch and starts play. Destroy is
        // deferred to the end of the frame, so the index loop still reaches every child.
        if(!PlayerPrefs.HasKey("CanPlayP009") && !IsGameLock())
        {
            PlayerPrefs.SetString("CanPlayP009", "true");
            Invoke("GameRealStart", 1);
            for(int i=0;i<itemsLayer.transform.childCount;i++)
            {
                Destroy(itemsLayer.transform.GetChild(i).gameObject);
            }
        }
        else
        {
            canMove = true;
            ZWBackgroundMusic.instance.PlayBackgroundMusic();
            // Resets the song clock and the spawn counter so the timeline starts from its first
            // beat.
            totalTime = 0;
            showItemsNum = 0;
            candyObj.GetComponent<Animator>().Play("aniRun");
            mGameIsLock = false;
        }
    }

    void FixedUpdate()
    {
        if(canMove)
        {
            BackgroundMove();
            // During the tutorial the scene scrolls, but the song clock and spawning stand still.
            if (Singleton<GameManager>.Instance.p009Tip)
                return;
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so totalTime counts
            // simulated seconds.
            totalTime += Time.deltaTime;
            if (showItemsNum >= timeLine.Count)
                return;
            if (totalTime >= nextTime)
            {
                ShowItems();
                CountReduceTime();
            }
        }

        if (endGame)
        {
            endTime += Time.deltaTime;
            if (endTime > 1.5f)
            {
                // After 1.5 s the white overlay fades in by 0.01 per fixed step, which takes 2 s
                // at a 0.02 s step.
                loadingWhite.alpha += 0.01f;
            }
        }

    }

    void LoadTime()
    {
        string str = ta[mMusicIndex].text;
        List<string> loadedTimelinestr = new List<string>();
        loadedTimelinestr.AddRange(str.Split('\n'));
        for (int i = 0; i < loadedTimelinestr.Count; i++)
        {
            string eachLine = loadedTimelinestr[i];
            string[] time = eachLine.Split(',');
            for (int j = 0; j < time.Length; j++)
            {
                float s;
                // Blank entries and entries that fail to parse become 0 and are skipped.
                float.TryParse(time[j], out s);
                if (s == 0)
                {
                    continue;
                }
                else if (s > 1000)
                {
                    // Values over 1000 mark a speed pickup. The first two and the last character
                    // are dropped, the rest is read as the beat time, and that entry's position is
                    // recorded in mSpeedUpIndex.
                    string str1 = time[j].Substring(2, time[j].Length - 3);
                    float.TryParse(str1, out s);
                    timeLine.Add(s);
                    mSpeedUpIndex.Add(timeLine.Count-1);
                }
                else
                {
                    timeLine.Add(s);
                }
            }
        }
    }

    void ShowItems()
    {
        if (endGame)
            return;
        // The counter moves on even when a spawn is blocked by the 0.4 s gap, so a beat that comes
        // too soon after the last one is skipped, not delayed.
        showItemsNum++;
        if (mCanShowItems == false)
            return;
        StartCoroutine(WaitForShowItem());
        GameObject item;
        int itemIndex = showItemsNum - 1;
        // m_speedUpIndex walks through the pickup positions in order and stops at the last one.
        // Every other beat spawns a random entry from moveItem[1] up to the end of the array.
        if (mSpeedUpIndex.Count != 0 && itemIndex == mSpeedUpIndex[m_speedUpIndex])
        {
            item = GameObject.Instantiate(moveItem[0]);
            if(m_speedUpIndex<mSpeedUpIndex.Count-1)
                m_speedUpIndex++;
        }
        else
        {
            item = GameObject.Instantiate(moveItem[Random.Range(1, moveItem.Length)]);
        }
        item.transform.position = startPos1;
        // worldPositionStays keeps the item at startPos1 in world space, even though the items
        // layer has already scrolled.
        item.transform.SetParent(itemsLayer.transform, true);
    }

    IEnumerator WaitForShowItem()
    {
        mCanShowItems = false;
        yield return new WaitForSeconds(0.4f);
        mCanShowItems = true;
    }

    void CountReduceTime()
    {
        // Multiplies by 50 to turn units per step into units per second, assuming a 0.02 s fixed
        // step. For example, runSpeed 0.2 and mDistance 10 give 10 u/s, so the item spawns 1 s
        // before its beat.
        float newSpeed = runSpeed * 50;
        if (showItemsNum >= timeLine.Count)
        {
            // Once the timeline runs out, this puts the next spawn far out of reach.
            nextTime = 10000;
        }
        else
        {
            nextTime = timeLine[showItemsNum] - mDistance / newSpeed;
        }
    }

    void BackgroundMove()
    {
        fast1.position -= new Vector3(runSpeed, 0, 0);
        fast2.position -= new Vector3(runSpeed, 0, 0);
        // Parallax: the far layers move at 0.9 and 0.7 of the front layer's speed.
        slow1_1.position -= new Vector3(runSpeed * 0.9f, 0, 0);
        slow1_2.position -= new Vector3(runSpeed * 0.9f, 0, 0);
        slow2_1.position -= new Vector3(runSpeed * 0.7f, 0, 0);
        slow2_2.position -= new Vector3(runSpeed * 0.7f, 0, 0);

        // A tile that moves past local x -20 jumps to this object's local x + 20, so the two tiles
        // per layer take turns to scroll endlessly.
        if (fast1.transform.localPosition.x <= -20)
        {
            fast1.transform.localPosition = new Vector3(transform.localPosition.x + 20, 0, 0);
        }
        if (fast2.transform.localPosition.x <= -20)
        {
            fast2.transform.localPosition = new Vector3(transform.localPosition.x + 20, 0, 0);
        }
        if (slow1_1.transform.localPosition.x <= -20)
        {
            slow1_1.transform.localPosition = new Vector3(transform.localPosition.x + 20, 0f, 0);
        }
        if (slow1_2.transform.localPosition.x <= -20)
        {
            slow1_2.transform.localPosition = new Vector3(transform.localPosition.x + 20, 0f, 0);
        }
        if (slow2_1.transform.localPosition.x <= -20)
        {
            slow2_1.transform.localPosition = new Vector3(transform.localPosition.x + 20, 0f, 0);
        }
        if (slow2_2.transform.localPosition.x <= -20)
        {
            slow2_2.transform.localPosition = new Vector3(transform.localPosition.x + 20, 0f, 0);
        }

        itemsLayer.transform.position -= new Vector3(runSpeed, 0, 0);

        if (endGame)
            return;

        if (mGameIsLock)
            return;

        if (Singleton<GameManager>.Instance.p009Tip)
            return;

        // The progress bar and icon stop while locked, in the tutorial, or after the end.
        // Otherwise a full bar ends the game, and because endGame is set first, EndGame runs only
        // once.
        mCandyIcon.localPosition += new Vector3(mCandyIconSpeed, 0, 0);
        if (sliderBar.fillAmount < 1)
        {
            sliderBar.fillAmount += sliderSpeed;
        }
        else
        {
            EndGame();
        }
    }

    //被爆的方块法
    public void TakePhoto()
    {
        // The range is 1–19, so roughly one in 19 knocked-away blocks tries to take a photo, 0.3 s
        // later.
        int num = Random.Range(1, 20);
        if (num == 1)
        {
            if (CheckCanTakePhoto())
                Invoke("DoTakePhoto", 0.3f);
        }
    }

    void DoTakePhoto()
    {
        TakePhotoInGame();
    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P009;
    }

    void Music()
    {
        AudioSource audioSource = transform.GetComponent<AudioSource>();
        audioSource.loop = false;
        if (audioSource.clip)
        {
            // Spreads the fill over the clip's length. For a 120 s song, sliderSpeed is about
            // 0.000167 per step, and the bar fills in 6000 steps, or 120 s at 0.02 s. Over the
            // same time the icon moves 10.6 units.
            sliderSpeed = 0.02f / audioSource.clip.length;
            mCandyIconSpeed = 10.6f / audioSource.clip.length;
        }
    }

    void ClickScreenEvent(NGUIEventDelegate sender)
    {
        P009Candy.instance.TouchScreen();
    }

    void EndGame()
    {
        endGame = true;

        Transform effect = CandyUtils.FindGameObject("UI Root", "FinishEffect").transform;
        effect.gameObject.SetActive(true);

        Common.PlaySoundEffect("Effect:finish");
        Common.PlaySoundEffect("Common:win");
        if (Singleton<GameManager>.Instance.GetGameInfo().gameType == GameManager.GameType.Battle)
        {
            Common.PlaySoundEffect("Candy:p009_vo04");
        }
        // The finish effect pulses between 1.1 and 1.0 scale, looping with no end.
        Sequence seq = DOTween.Sequence();
        seq.Append(effect.DOScale(Vector3.one * 1.1f, 0.2f))
            .Append(effect.DOScale(Vector3.one * 1f, 0.2f)).SetLoops(-1);

        StartCoroutine(LoadNextScene());
    }

    IEnumerator LoadNextScene()
    {
        Finish.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        if (CheckCanTakePhoto())
            TakePhotoInGame();
        yield return new WaitForSeconds(1.5f);
        FinishGame();
    }
}
