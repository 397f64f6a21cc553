/*
 * Runs a matching round in which a face shown in the UI must be matched to one of three on-screen
 * boys, once for each of five wanted items. SuperAwake sets things up in order: the item list, the
 * boss and its skin, the boys, and the first set of faces. After the intro timeline, touching a
 * boy makes FlyItem throw the current item from the candy to him. A correct pick marks the item
 * and lets the boss replace another boy; a wrong pick lets the boss replace the clicked boy, and
 * the item flies back. Both paths call ResetBoys, which rerolls the faces and turns touch back on
 * after a timed sequence. The fifth correct pick goes to FinishFind instead, which ends the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Playables;
using Spine.Unity;
using Random = UnityEngine.Random;

public class P008Find : PBase
{

    // -------------------------------------------------
    public List<P008Boy> mBoyList = new List<P008Boy>();
    /// <summary>
    /// Counts correct picks only. It indexes mlostFindItemName for the item in play and sets how
    /// many face slots the boys share in SetBoyFaceData.
    /// </summary>
    private int mFindCount;
    /// <summary>
    /// Separate boy that receives a copy of the target boy's face data each round and is refaced by
    /// ChangeBoyFace.
    /// </summary>
    private P008Boy boyRight;

    /// <summary>
    /// Rerolled by SetRightFaceMask every round and compared against the 1-based digit parsed from
    /// a touched boy's name.
    /// </summary>
    private int theRightBoyNo; // 右边girl的编号 0-1-2

    /// <summary>
    /// Drawn as 1..3 in InitBoss and appended to the skin name and to the particle prefab paths.
    /// </summary>
    private int bossNo; // 存的save的编号用来生成对应的粒子特效 1,2,3

    //--------- bossHome ---------
    private GameObject mBossGo;
    private SkeletonAnimation mBossSk;
    private ParticleSystem mBossParticle;

    private List<GameObject> m_lostFindItem;
    /// <summary>
    /// Five sprite names, one per UI slot item1..item5, in the order they must be found.
    /// </summary>
    private List<String> mlostFindItemName;

    private PlayableDirector playable;

    /// <summary>
    /// Blocks OnBoyTouchBegin between a tap and the end of the following ResetBoys sequence.
    /// </summary>
    private bool canTouch;
    /// <summary>
    /// Gates the timer in Update; set when the intro ends and cleared by FinishFind.
    /// </summary>
    private bool isFindingStatus; // 是正在找东西的状态

    private Camera uiCamera;
    private Camera gameCamera;

    // candy
    private SkeletonAnimation mCandySk;

    // bubble
    private GameObject bubbleGo;
    private BubbleTip bubbleTip;


    //-------------------------------------------------
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P008;
    }
    /// <summary>
    /// InitBoss must run before InitBoy because the boys load particles by bossNo. InitBoy must run
    /// before SetBoyFaceData, which needs mBoyList and boyRight filled.
    /// </summary>
    protected override void SuperAwake()
    {
        base.SuperAwake();
        uiCamera = CandyUtils.FindGameObject("UI Root", "Camera").GetComponent<Camera>();
        gameCamera = CandyUtils.FindGameObject("Art", "Camera").GetComponent<Camera>();

        InitLostItem();
        InitBoss();
        InitBoy();
        SetBoyFaceData();

        mCandySk = CandyUtils.FindGameObject("Art", "candy").GetComponent<SkeletonAnimation>();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
    }


    /// <summary>
    /// Starts the intro timeline attached to the Art object.
    /// </summary>
    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();

        GameObject art = GameObject.Find("Art");
        playable = art.GetComponent<PlayableDirector>();
        playable.Play();


    }

    //  ---------------------------------
    public void IntroTimelineFinish()
    {
        // Opens the first round by allowing touch and starting the timer. Random.Range(0, 100)
        // yields 0–99, so values 0–19 give a 20% chance of a photo.
        canTouch = true;
        isFindingStatus = true;
        ShowBubbleTip();


        if (Random.Range(0, 100) < 20)
        {
            if (CheckCanTakePhoto())
            {
                TakePhotoInGame();
            }
        }
    }



    // ------------- boy part --------------

    private void InitBoy()
    {
        for (int i = 1; i <= 3; i++)
        {
            // Names are 1-based, so "boy1" lands at list index 0.
            GameObject boy = CandyUtils.FindGameObject("Art", "boy" + i);
            P008Boy p008Boy = boy.GetComponent<P008Boy>();
            p008Boy.LoadChangeParticle(bossNo);
            mBoyList.Add(p008Boy);

            // Stores the home position that ResetBoys later jumps each boy back to.
            DataManagerShortcuts.SaveCurrentLocalPosition(boy);
            NGUIEventDelegate nguiEventDelegate = boy.AddComponent<NGUIEventDelegate>();
            nguiEventDelegate.OnTouchBegin += OnBoyTouchBegin;
        }


        boyRight = CandyUtils.FindGameObject("Art", "boyRight").GetComponent<P008Boy>();
        boyRight.LoadChangeParticle(bossNo);

    }

    /// <summary>
    /// Takes one tap per round. It reads the boy number from the last character of the touched
    /// object's name and hands it to FlyItem, which does all the judging and animation.
    /// </summary>
    private void OnBoyTouchBegin(NGUIEventDelegate sender)
    {
        if (!canTouch)
        {
            return;
        }

        string boyName = sender.name;
        // For example, "boy2" gives 2, which counts as correct when theRightBoyNo is 1.
        int clickBoyNo = int.Parse(boyName.Substring(boyName.Length - 1, 1));

        if (clickBoyNo == theRightBoyNo + 1)
        {
            Debug.Log("right boy");
        }
        else
        {
            Debug.Log("false boy");
        }

        FlyItem(clickBoyNo);
        StopBubbleTip();
        // Only ResetBoys sets this back to true, so touch stays off after the fifth correct pick.
        canTouch = false;

    }

    /// <summary>
    /// Expects clickBoyNo to be 1-based. The correct branch increments mFindCount, hides one of the
    /// other two boys and puts the boss in place of the last one. The wrong branch puts the boss in
    /// place of the clicked boy and sends the item back to the candy.
    /// </summary>
    private void FlyItem(int clickBoyNo)
    {
        GameObject candy = CandyUtils.FindGameObject("Art", "candy");
        GameObject candyHeadGo = CandyUtils.FindGameObject(candy, "headPos");
        GameObject boyClick = CandyUtils.FindGameObject("Art", "boy" + clickBoyNo);
        GameObject boyHeadGo = CandyUtils.FindGameObject(boyClick, "headPos");
        GameObject panelDragItem = CandyUtils.FindGameObject("UI Root", "dragOutItemLayer");
        // The sprite shown is the item currently wanted, mlostFindItemName[mFindCount].
        UISprite item = WJNGUITools.AddSprite(panelDragItem, Resources.Load<UIAtlas>("UI/P007Find1/Atlas/P007Find1"), mlostFindItemName[mFindCount], 0);
        NGUITools.MarkParentAsChanged(item.gameObject);

        // Maps a game-camera world point to the UI camera through shared viewport coordinates, so
        // the UI sprite appears over the candy's head.
        Vector3 candyEndPos = uiCamera.ViewportToWorldPoint(gameCamera.WorldToViewportPoint(candyHeadGo.transform.position));
        candyEndPos.z = 0;

        Vector3 boyEndPos = uiCamera.ViewportToWorldPoint(gameCamera.WorldToViewportPoint(boyHeadGo.transform.position));
        boyEndPos.z = 0;

        item.transform.position = candyEndPos;

        Common.PlaySoundEffect("P008:p008_1"); 
        
        if (clickBoyNo == theRightBoyNo + 1)
        {
            item.transform.DOJump(boyEndPos, 1, 1, 0.5f)
                .OnComplete(() =>
                {
                    mBoyList[theRightBoyNo].NormalFace();

                    mBoyList[theRightBoyNo].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "aniHappy",true);
                    ParticleSystem correctParticle = CandyUtils.ShowParticles("Particles/correctsmall", boyHeadGo, -1f);
                    Common.PlaySoundEffect("P008:p008_4"); 
                    Destroy(item.gameObject);

                    // UI slots are named from 1, so slot mFindCount+1 is marked before the count
                    // is incremented.
                    SetItemCorrect(mFindCount + 1);
                    CandyHappy();

                    mFindCount++;

                    // Random.Range(0, 2) gives 0 or 1, which picks the first or second non-right
                    // boy for the boss; tempCount counts non-right boys seen so far. For example,
                    // with theRightBoyNo 1 and randomBoy 1, index 0 fades and the boss takes index
                    // 2.
                    int randomBoy = Random.Range(0, 2);
                    int tempCount = 0;
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == theRightBoyNo)
                        {
                            continue;
                        }

                        if (tempCount == randomBoy)
                        {
                            mBossGo.transform.position = mBoyList[i].transform.position;
                            mBoyList[i].gameObject.SetActive(false);

                            // Flips the boss when its index is lower than the right boy's. For
                            // example, the boss at 1 with the right boy at 2 flips, and the boss
                            // at 1 with the right boy at 0 does not.
                            if ((i == 0 && theRightBoyNo > 0) || (i == 1 && theRightBoyNo == 2))
                            {
                                mBossSk.skeleton.FlipX = true;
                            }
                            else
                            {
                                mBossSk.skeleton.FlipX = false;
                            }

                            mBossGo.SetActive(true);
                            mBossSk.state.SetAnimation(0, "aniSad", true);
                            Common.PlaySoundEffect("Monster:die");
                            ParticleSystem sadParticle = CandyUtils.ShowParticles("Particles/p008_fadeout" + bossNo, mBossGo.transform.parent.gameObject, -1f);
                            sadParticle.transform.localPosition = mBossGo.transform.localPosition;
                            tempCount++;
                        }
                        else
                        {
                            tempCount++;
                            // The closure uses this local rather than mBoyList[i] because the for
                            // variable i is shared by all iterations.
                            P008Boy boy = mBoyList[i];

                            // Scaling y and z to zero flattens the boy away. The scale stays zero
                            // until ResetBoys scales every boy back to 0.75.
                            mBoyList[i].transform.DOScale(new Vector3(0.5f, 0, 0), 0.5f)
                                .OnComplete(() =>
                                {
                                    boy.gameObject.SetActive(false);
                                    boy.transform.localScale = Vector3.zero;
                                });

                            ParticleSystem fadeParticle = CandyUtils.ShowParticles("Particles/p008_fade" + bossNo, mBoyList[i].transform.parent.gameObject, -1f);
                            fadeParticle.transform.localPosition = boy.transform.localPosition;
                        }
                    }


                    // The fifth find skips ResetBoys, so no new round starts.
                    if (mFindCount >= 5)
                    {
                        FinishFind();
                        return;
                    }

                    ResetBoys();

                });
        }
        else
        {

            Vector3[] pathPosArray = new Vector3[3];

            pathPosArray[0] = candyEndPos;
            // Lifting the midpoint by 0.3–0.6 units makes the CatmullRom path arc instead of
            // running straight.
            pathPosArray[1] = (candyEndPos + boyEndPos) / 2 + new Vector3(0, Random.Range(0.3f, 0.6f), 0);
            pathPosArray[2] = boyEndPos;


            // Get Pos
            Sequence sequence = DOTween.Sequence();
            sequence.Append(item.transform.DOPath(pathPosArray, 0.5f, PathType.CatmullRom, PathMode.TopDown2D))
                .AppendCallback(() =>
                {
                    Common.PlaySoundEffect("P008:p008_5");
                    Common.PlaySoundEffect("Candy:p008_vo04");

                    // Converts the 1-based clicked number to a list index for the boss's spot.
                    mBossGo.transform.position = mBoyList[clickBoyNo - 1].transform.position;
                    mBoyList[clickBoyNo - 1].gameObject.SetActive(false);
                    mBossGo.SetActive(true);
                    mBossSk.state.SetAnimation(0, "aniHappy", true);
                    Common.PlaySoundEffect("Monster:laugh");
                    CandySad();

                    ParticleSystem happyParticle = CandyUtils.ShowParticles("Particles/p008_fadeout" + bossNo, mBossGo.transform.parent.gameObject, -1f);
                    happyParticle.transform.localPosition = mBossGo.transform.localPosition;

                    Debug.Log("clickBoyNo:" + clickBoyNo + " theRightBoyNo:" + theRightBoyNo);
                    // boy3 翻转 boyNo==2;
                    if ((clickBoyNo == 1 && theRightBoyNo > 0) || (clickBoyNo == 2 && theRightBoyNo == 2))
                    {
                        mBossSk.skeleton.FlipX = true;
                    }
                    else
                    {
                        mBossSk.skeleton.FlipX = false;
                    }



                    mBoyList[theRightBoyNo].NormalFace(true);
                    mBoyList[theRightBoyNo].GetComponent<SkeletonAnimation>().state.SetAnimation(0, "aniSad", true);
                    // The clicked boy is never the right one in this branch, so removing both
                    // leaves exactly one index. For example, right 0 and clicked 3 leave index 1.
                    List<int> tempNoList = new List<int>() { 0, 1, 2 };
                    tempNoList.Remove(theRightBoyNo);
                    tempNoList.Remove(clickBoyNo - 1);

                    mBoyList[tempNoList[0]].transform.DOScale(new Vector3(0.5f, 0, 0), 0.5f).OnComplete(() =>
                    {
                        mBoyList[tempNoList[0]].gameObject.SetActive(false);
                        mBoyList[tempNoList[0]].transform.localScale = Vector3.zero;
                    });

                    ParticleSystem tempParticle = CandyUtils.ShowParticles("Particles/p008_fade" + bossNo, mBoyList[tempNoList[0]].transform.parent.gameObject, -1f);
                    tempParticle.transform.localPosition = mBoyList[tempNoList[0]].transform.localPosition;

                    // Runs on arrival, while the item still shakes and returns. mFindCount is
                    // unchanged, so the same item is wanted again.
                    ResetBoys();

                });

            sequence.Append(item.transform.DOShakeRotation(0.5f, new Vector3(0, 0, 20), 10));
            // LINQ Reverse yields a reversed copy, and the item retraces its path to the candy
            // before being destroyed.
            sequence.Append(item.transform.DOPath(pathPosArray.Reverse().ToArray(), 0.5f, PathType.CatmullRom, PathMode.TopDown2D))
                .OnComplete(() =>
                {
                    Destroy(item.gameObject);
                });
        }

    }


    /// <summary>
    /// Rerolls the faces at once, then plays a timed sequence. The old target boy is swallowed by
    /// the boss, all boys are refaced, and they jump back out from the boss to their saved spots.
    /// Touch is re-enabled about 9.7 s later (1+1+4+1+0.2+1+0.5+1).
    /// </summary>
    private void ResetBoys()
    {
        // Captured before SetBoyFaceData rerolls theRightBoyNo, so the sequence animates the
        // previous target.
        P008Boy currentRightBoy = mBoyList[theRightBoyNo];
        // -----------------------------
        SetBoyFaceData();

        Sequence s = DOTween.Sequence();
        s.AppendInterval(1f);
        s.AppendCallback(() =>
        {
            mBossSk.state.SetAnimation(0, "aniChange", false);
            mBossSk.state.AddAnimation(0, "aniHappy", true, 0);
        });
        s.AppendInterval(1f);

        s.AppendCallback(() =>
        {
            currentRightBoy.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "aniIdle", true);
            // mBoyList[theRightBoyNo] is read when the callback runs, so this gets the new
            // target's face data.
            currentRightBoy.SetRightFace(mBoyList[theRightBoyNo].mFaceData, true);
        });

        s.AppendInterval(4);
        s.AppendCallback(() =>
            {
                Common.PlaySoundEffect("P008:p008_bossturn"); 
                mBossSk.state.SetAnimation(0, "aniTurn", false);
            }
        );
        // The move target is read while the sequence is built, so the boss must already be in
        // place; both callers in FlyItem move it first.
        s.Append(currentRightBoy.transform.DOMove(mBossGo.transform.position, 1));
        s.Join(currentRightBoy.transform.DOScale(new Vector3(0.4f, 0.4f, 0.4f), 1));

        s.Append(currentRightBoy.transform.DOScale(new Vector3(0, 0, 0), 0.2f));
        s.AppendInterval(1f);
        s.AppendCallback(() =>
        {
            ChangeBoyFace();
        });

        s.AppendInterval(0.5f);
        s.AppendCallback(() =>
        {
            mBossGo.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                mBoyList[i].HideShadow(false);
                // Every boy starts at the boss's spot before jumping home, so they appear to come
                // out of it.
                mBoyList[i].transform.position = mBossGo.transform.position;
                mBoyList[i].gameObject.SetActive(true);

                P008Boy boy = mBoyList[i];

                Common.PlaySoundEffect("P008:p008_boyout");
                mBoyList[i].transform.DOLocalJump(DataManagerShortcuts.GetSavedLocalPositon(mBoyList[i].gameObject), 1, 1, 1f)
                        .OnComplete(() =>
                            {
                                boy.ShowShadow();
                            }
                        );
                mBoyList[i].transform.DOScale(0.75f, 0.5f);
            }
        });

        s.AppendInterval(1);

        s.AppendCallback(() =>
        {
            // Starts the next round, with the same 20% photo chance as the intro.
            ShowBubbleTip();
            canTouch = true;
            if (Random.Range(0, 100) < 20)
            {
                if (CheckCanTakePhoto())
                {
                    TakePhotoInGame();
                }
            }
        });
    }

    /// <summary>
    /// itemNo is 1-based, matching the UI objects item1..item5.
    /// </summary>
    private void SetItemCorrect(int itemNo)
    {
        GameObject item = CandyUtils.FindGameObject("UI Root", "item" + itemNo);

        GameObject correctLable = CandyUtils.FindGameObject(item, "correct");
        correctLable.SetActive(true);

        CandyUtils.ShowParticles("Particles/correctsmall_UI", item);


    }

    /// <summary>
    /// Rolls face values for four slots. Slots in the must list get one value shared by all three
    /// boys; each other slot gets a distinct value per boy. Shared slots grow with mFindCount:
    /// none, then one, then two for counts 2 and 3, then three. Faces therefore differ in fewer
    /// slots as the game goes on.
    /// </summary>
    private void SetBoyFaceData()
    {
        List<P008Boy.FaceSlotName> mustChangeIndexList = new List<P008Boy.FaceSlotName>();
        List<P008Boy.FaceSlotName> canChangeIndexList = new List<P008Boy.FaceSlotName>();

        // 设置哪几个一定要替换
        if (mFindCount == 0)
        {
            // 第一次不换东西
        }
        else if (mFindCount == 1)
        {
            // Random.Range(0, 3) yields 0–2, so slot 3 is never forced to be shared here.
            mustChangeIndexList.Add((P008Boy.FaceSlotName)Random.Range(0, 3));
        }
        else if (mFindCount == 2 || mFindCount == 3)
        {
            HashSet<int> exceptList1 = new HashSet<int>();
            int notRepeat1 = CandyUtils.RandomIntNotRepeat(0, 3, exceptList1);
            exceptList1.Add(notRepeat1);
            mustChangeIndexList.Add((P008Boy.FaceSlotName)notRepeat1);

            int notRepeat2 = CandyUtils.RandomIntNotRepeat(0, 3, exceptList1);
            exceptList1.Add(notRepeat2);
            mustChangeIndexList.Add((P008Boy.FaceSlotName)notRepeat2);
        }
        else
        {
            HashSet<int> exceptList = new HashSet<int>();
            int notRepeat = CandyUtils.RandomIntNotRepeat(0, 3, exceptList);
            exceptList.Add(notRepeat);
            mustChangeIndexList.Add((P008Boy.FaceSlotName)notRepeat);

            int notRepeat2 = CandyUtils.RandomIntNotRepeat(0, 3, exceptList);
            exceptList.Add(notRepeat2);
            mustChangeIndexList.Add((P008Boy.FaceSlotName)notRepeat2);

            int notRepeat3 = CandyUtils.RandomIntNotRepeat(0, 3, exceptList);
            exceptList.Add(notRepeat3);
            mustChangeIndexList.Add((P008Boy.FaceSlotName)notRepeat3);
        }


        // 设置哪几个可以换也可以不换
        for (int i = 0; i < 4; i++)
        {
            P008Boy.FaceSlotName slotName = (P008Boy.FaceSlotName)i;
            if (mustChangeIndexList.Exists(value => { return value.Equals(slotName); }))
            {
                continue;
            }
            canChangeIndexList.Add(slotName);
        }


        // handle mustChange data
        for (int j = 0; j < mustChangeIndexList.Count; j++)
        {
            P008Boy.FaceSlotName slotName = mustChangeIndexList[j];
            // Random.Range(1, 6) yields 1–5, applied identically to every boy.
            int valueOne = Random.Range(1, 6);


            foreach (P008Boy boy in mBoyList)
            {
                boy.mFaceData[slotName] = valueOne;
            }
        }

        for (int j = 0; j < canChangeIndexList.Count; j++)
        {
            P008Boy.FaceSlotName slotName = canChangeIndexList[j];
            HashSet<int> exceptList = new HashSet<int>();


            foreach (P008Boy boy in mBoyList)
            {
                // The except set grows per boy, so no two boys share a value in this slot.
                int valueOne = CandyUtils.RandomIntNotRepeat(1, 5, exceptList);
                exceptList.Add(valueOne);
                boy.mFaceData[slotName] = valueOne;
            }
        }


        // Must run last, because it copies the face data just written.
        SetRightFaceMask();

    }

    /// <summary>
    /// Picks a new target boy and copies his face data into boyRight. It also shows his eye, hair,
    /// mouth and nose in the UI face panel.
    /// </summary>
    private void SetRightFaceMask()
    {
        theRightBoyNo = Random.Range(0, 3);
        Debug.Log("theRightBoyNo:" + theRightBoyNo);

        // A new dictionary is built, so later edits to the boy's data do not reach boyRight.
        boyRight.mFaceData = new Dictionary<P008Boy.FaceSlotName, int>(mBoyList[theRightBoyNo].mFaceData);

        GameObject faceLayer = CandyUtils.FindGameObject("UI Root","face");

        // eye
        UISprite eyeSprit = CandyUtils.FindGameObject(faceLayer, "eye").GetComponent<UISprite>();
        int eyeNo = 0;
        // If the slot is absent, eyeNo stays 0 and the sprite name becomes "eye0".
        mBoyList[theRightBoyNo].mFaceData.TryGetValue(P008Boy.FaceSlotName.Eye, out eyeNo);
        eyeSprit.spriteName = "eye" + eyeNo;
        Debug.Log("eye:" + eyeSprit.spriteName);

        // hair
        UISprite hairSprit = CandyUtils.FindGameObject(faceLayer, "hair").GetComponent<UISprite>();
        int hairNo = 0;
        mBoyList[theRightBoyNo].mFaceData.TryGetValue(P008Boy.FaceSlotName.Hair, out hairNo);
        hairSprit.spriteName = "hair" + hairNo;
        Debug.Log("hair:" + hairSprit.spriteName);

        // mouth
        UISprite mouthSprit = CandyUtils.FindGameObject(faceLayer, "mouth").GetComponent<UISprite>();
        int mouthNo = 0;
        mBoyList[theRightBoyNo].mFaceData.TryGetValue(P008Boy.FaceSlotName.Mouth, out mouthNo);
        mouthSprit.spriteName = "mouth" + mouthNo;
        Debug.Log("mouth:" + mouthSprit.spriteName);
        
        // nose
        UISprite noseSprit = CandyUtils.FindGameObject(faceLayer, "nose").GetComponent<UISprite>();
        int noseNo = 0;
        mBoyList[theRightBoyNo].mFaceData.TryGetValue(P008Boy.FaceSlotName.Nose, out noseNo);
        noseSprit.spriteName = "nose" + noseNo;
        Debug.Log("nose:" + noseSprit.spriteName);
    }

    /// <summary>
    /// Applies the face data rolled earlier; ResetBoys calls this while the boys are hidden.
    /// </summary>
    public void ChangeBoyFace()
    {
        foreach (P008Boy p008Boy in mBoyList)
        {
            p008Boy.SetFace();
        }

        boyRight.SetFace(true);
    }


    // -------------- 寻找对象 ---------------

    private void InitBoss()
    {
        // Yields 1–3, so the skin name is, for example, "skin02".
        bossNo = Random.Range(1, 4);
        mBossGo = CandyUtils.FindGameObject("Art", "mud");
        mBossSk = mBossGo.GetComponent<SkeletonAnimation>();

        mBossSk.skeleton.SetSkin("skin0" + bossNo);
        mBossParticle = CandyUtils.FindGameObject("Art", "p008_bossturn").GetComponent<ParticleSystem>();

        BossEffect bossEffect = CandyUtils.FindGameObject("UI Root", "BossInEffect").GetComponent<BossEffect>();

        bossEffect.ChangeBoss(bossNo);
    }

    /// <summary>
    /// Fills the five wanted items. It reuses the name list left in GameManager if it has any
    /// entries, and otherwise draws five distinct numbers.
    /// </summary>
    private void InitLostItem()
    {
        m_lostFindItem = new List<GameObject>();
        mlostFindItemName = new List<string>();

        // 玩第二遍
        List<String> lastItemList = Singleton<GameManager>.Instance.p007WantItemNameList;
        if (lastItemList.Count == 0)
        {
            HashSet<int> exceptList1 = new HashSet<int>();
            for (int jj = 0; jj < 5; jj++)
            {
                // Formats two digits, so 7 becomes "item07".
                int notRepeat1 = CandyUtils.RandomIntNotRepeat(1, 20, exceptList1);
                exceptList1.Add(notRepeat1);
                mlostFindItemName.Add("item" + string.Format("{0:D2}", notRepeat1));
            }
        }
        else
        {
            // Copied before the shared list is cleared below; keeping the same reference would
            // empty this list too.
            mlostFindItemName = new List<string>(lastItemList);
        }

        // Clears the shared list, so the next session draws fresh items unless something refills
        // it.
        Singleton<GameManager>.Instance.p007WantItemNameList.Clear();

        for (int i = 1; i <= 5; i++)
        {
            GameObject item = CandyUtils.FindGameObject("UI Root", "item" + i);
            UISprite itemSprite = item.GetComponent<UISprite>();
            // Slot i shows name i-1, so the UI order matches the order of play.
            itemSprite.spriteName = mlostFindItemName[i - 1];
            itemSprite.MakePixelPerfect();
        }
    }
    // ----------------


    private void CandyHappy()
    {
        // Plays the reaction once, then queues looping idle.
        mCandySk.state.SetAnimation(0, "aniHappy", false);
        mCandySk.state.AddAnimation(0, "aniIdle", true, 0);
    }

    private void CandySad()
    {
        mCandySk.state.SetAnimation(0, "aniAmaze", false);
        mCandySk.state.AddAnimation(0, "aniIdle", true, 0);
    }

    private void ShowBubbleTip()
    {
        // Looks up the bubble lazily on first use and keeps it afterwards.
        if (!bubbleGo)
        {
            bubbleGo = CandyUtils.FindGameObject("UI Root", "bubble");
            bubbleTip = bubbleGo.GetComponent<BubbleTip>();
        }
        bubbleTip.PlayTip();
        // These sounds are delayed by 5 s; StopBubbleTip cancels them if a boy is tapped sooner.
        Common.PlaySoundEffect("P008:p008_3", delay:5);
        Common.PlaySoundEffect("Candy:p008_vo05", delay:5);
    }

    private void StopBubbleTip()
    {
        // Guards against a stop before any tip has been shown.
        if (!bubbleTip)
        {
            return;
        }

        bubbleTip.StopTip();
        Common.StopSoundEffect("P008:p008_3");
        Common.StopSoundEffect("Candy:p008_vo05");
    }

    /// <summary>
    /// Ends play after the fifth correct pick. It stops the timer and shows the success layer, then
    /// after 2 s runs the boss 12 units right over 3 s before calling FinishGame.
    /// </summary>
    private void FinishFind()
    {
        if (CheckCanTakePhoto())
        {
            TakePhotoInGame();
        }


        isFindingStatus = false;
        GameObject successLayer = CandyUtils.FindGameObject("UI Root", "SuccessEffect");
        successLayer.SetActive(true);

        Sequence s = DOTween.Sequence();
        s.AppendInterval(2);
        s.AppendCallback(() =>
        {

            CandyUtils.ShowParticles("Particles/Finish", GameObject.Find("Art"));
            Common.PlaySoundEffect("Effect:finish");
            Common.PlaySoundEffect("Common:win");
            mBossSk.state.SetAnimation(0, "aniRun", true);
            mBossSk.skeleton.FlipX = false;

        });
        s.Append(mBossSk.transform.DOLocalMove(mBossSk.transform.localPosition + new Vector3(12, 0, 0), 3));

        s.AppendCallback(() =>
        {
            Debug.Log("game finish");
            FinishGame();
        });
        


    }

    /// <summary>
    /// Adds frame time to the shared find timer only while finding, including the time ResetBoys
    /// sequences take.
    /// </summary>
    private void Update()
    {
        if (!isFindingStatus)
        {
            return;
        }

        Singleton<GameManager>.Instance.P007FindTime += Time.deltaTime;


    }
}
