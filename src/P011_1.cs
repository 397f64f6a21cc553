/*
 * Runs one bubble-shooter level. On awake, every BallConfig asset is flattened into a list of
 * colour tags. On start, a PuzzleBobble grid is built from blank slots, one config chosen at
 * random (or by m_DebugConfigNum) and a band of top anchors, with a bubble object placed for each
 * tag. Touch input draws a wall-bouncing aim path from pooled dots, and release throws the ball
 * held by m_BallFollower. InsertDynamicBall snaps a hit ball into a grid slot, and PuzzleBobble
 * reports matches and orphans through Callback, which pops, drops, lowers the board and then
 * spawns the next ball or finishes. m_TouchEnabled goes true only when the candy's get-ball
 * animation completes, and false on each throw.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class P011_1 : PBase
{
    /// <summary>
    /// When true, InData and OutData are skipped and m_DebugConfigNum picks the layout instead of a
    /// random one.
    /// </summary>
    public bool isDebug = false;
    /// <summary>
    /// Distance between neighbouring ball centres in a row. Row height is derived from it as
    /// spacing * 0.5 / tan(30°), about 0.866 * spacing.
    /// </summary>
    public float m_Spacing = 1f;
    public float m_BallSpeed = 20f;
    /// <summary>
    /// Passed to PuzzleBobble.Create. The code treats 2 * m_RowWidth - 1 as the slot count of a
    /// pair of rows: 21 when this is 11.
    /// </summary>
    public int m_RowWidth = 11;
    public GameObject m_ShootPoint;
    private PuzzleBobble m_PB;
    /// <summary>
    /// Lowest occupied row index as of the last board move. It sets the warning line for insertions
    /// and how far CalculateAndMoveBubbleNodeHeight shifts the board.
    /// </summary>
    private int m_LastLowestBallRowIndex;
    public GameObject m_BobbleNode;
    public GameObject m_DotsNode;
    public GameObject m_Candy;
    /// <summary>
    /// Parent of the ball waiting to be thrown. CreateDynamicBall adds nothing while this or
    /// m_ShootPoint has a child.
    /// </summary>
    public GameObject m_BallFollower;
    /// <summary>
    /// Stays true until GameRealStart runs. While it is true, OnTouchBegan rejects every touch.
    /// </summary>
    bool m_GameIsLock = true;
    /// <summary>
    /// Set by the completion of the candy's aniGetPop animation and cleared on each throw, so only
    /// one ball can be thrown per spawn.
    /// </summary>
    bool m_TouchEnabled;
    /// <summary>
    /// One list of tags per BallConfig asset, in the order InitPuzzleBobble adds them to the grid.
    /// Empty strings mark empty slots.
    /// </summary>
    List<List<string>> m_Config;
    /// <summary>
    /// Index into m_Config that is used in debug mode. It must be below the number of loaded
    /// configs.
    /// </summary>
    public int m_DebugConfigNum;
    /// <summary>
    /// Found in the scene at awake. Pool id 0 supplies and takes back the aim dots.
    /// </summary>
    private GameObjectPool m_Pool;

    //ui
    public GameObject m_UI_Start;
    public GameObject m_UI_Finish;

    //tutorial
    public GameObject m_Tutorial;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P011_1;
    }

    /// <summary>
    /// Configs load here, before SuperStart, because InitPuzzleBobble indexes m_Config.
    /// </summary>
    protected override void SuperAwake()
    {
        base.SuperAwake();
        InitSceneData();
        if (!isDebug)
        {
            InData();
        }
    }

    /// <summary>
    /// The grid is built first. The candy then slides in, and only after that tween does the start
    /// UI show. A 1.5 s delay follows before the first ball spawns, or the finish runs if the
    /// chosen layout held no tagged balls.
    /// </summary>
    protected override void SuperStart()
    {
        base.SuperStart();
        InitGameObjects();

        CandyIn(()=> {
            UIStart();

            Sequence endSequence = DOTween.Sequence();
            endSequence.AppendInterval(1.5f);
            endSequence.AppendCallback(() => {
                if (!CheckGameIsFinished())
                {
                    CreateDynamicBall();
                }
                else
                {
                    Debug.Log("GameFinish");
                    Sequence delaySequence = DOTween.Sequence();
                    delaySequence.AppendInterval(1f);
                    delaySequence.AppendCallback(() => {
                        GameFinishFunc();
                    });

                    if (CheckCanTakePhoto())
                    {
                        TakePhotoInGame();
                    }
                }

                // The tutorial hint appears only if GameRealStart has already cleared the lock by
                // this point. The global key keeps it to the first play only.
                if (!GameIsLock())
                {
                    if (!DataManager.instance.ContainsGlobleData("IsFirstPlay_P011"))
                    {
                        DataManager.instance.SaveGlobleData("IsFirstPlay_P011", true);
                        ShowHint();
                    }
                }
            });

            CheckGameLock();
        });
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();

        // Read back by OutData to measure this round's duration.
        DataManagerShortcuts.SaveUserData(gameObject, "StartTime", Time.fixedTime);
    }

    /// <summary>
    /// Turns each BallConfig into a flat tag list and finds the object pool.
    /// </summary>
    void InitSceneData()
    {
        m_Config = new List<List<string>>();
        BallConfig[] configs = Resources.LoadAll<BallConfig>("Configs/");
        Debug.Log(configs.Length);
        if (configs.Length != 0)
        {
            foreach (var config in configs)
            {
                List<string> cfg = new List<string>();
                // Rows are read from the last to the first, so the asset's last row feeds the grid
                // first.
                for (int i = config.config.row.Count - 1; i >= 0; --i)
                {
                    foreach (var ballType in config.config.row[i].ballList)
                    {
                        string t = string.Empty;
                        // NONE, and any type not listed here, stays an empty string.
                        if (ballType == BallConfig.BallType.NONE)
                        {
                            t = string.Empty;
                        }
                        else if (ballType == BallConfig.BallType.GREEN)
                        {
                            t = "green";
                        }
                        else if (ballType == BallConfig.BallType.RED)
                        {
                            t = "red";
                        }
                        else if (ballType == BallConfig.BallType.YELLOW)
                        {
                            t = "yellow";
                        }
                        else if (ballType == BallConfig.BallType.PURPLE)
                        {
                            t = "purple";
                        }
                        // An entry is added for every ball type, empty ones included, so each tag
                        // keeps its grid position.
                        cfg.Add(t);
                    }
                }

                m_Config.Add(cfg);
            }
        }

        m_Pool = FindObjectOfType<GameObjectPool>();
    }

    private void InData()
    {

    }

    /// <summary>
    /// Adds the time since OnFinishLoading, measured with Time.fixedTime, to GameManager's
    /// P011Time. It depends on the StartTime value saved there.
    /// </summary>
    private void OutData()
    {
        var startTime = (float)DataManagerShortcuts.GetUserData(gameObject, "StartTime");
        var endTime = Time.fixedTime;
        var thisRoundTime = endTime - startTime;
        Singleton<GameManager>.Instance.P011Time += thisRoundTime;
    }

    /// <summary>
    /// Order matters only in that the grid is built last, after the hint label and the touch
    /// handlers are set up.
    /// </summary>
    void InitGameObjects()
    {
        InitHintLabel();
        InitTouchEvent();
        InitPuzzleBobble();
    }

    /// <summary>
    /// The finish UI, particles and sounds start at once. The time is recorded (outside debug) and
    /// FinishGame is called only after a 2 s delay.
    /// </summary>
    void GameFinishFunc()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(2f);
        sequence.AppendCallback(() => {
            if (!isDebug)
            {
                OutData();
            }
            FinishGame();
        });

        UIFinish();

        //特效
        CandyUtils.ShowParticles("Particles/finish", GameObject.Find("Art"), 0, true);
        Common.PlaySoundEffect("Common:win");

        if (Singleton<GameManager>.Instance.GetGameInfo().gameType == GameManager.GameType.Battle)
        {
            Common.PlaySoundEffect("Candy:p005_vo04");
        }
    }

    void InitHintLabel()
    {
        CandyUtils.AutoSetLabel(CandyUtils.FindGameObject("UI Root", "tutorial"));
    }

    void InitPuzzleBobble()
    {
        m_PB = PuzzleBobble.Create(m_RowWidth, true);

        //add 6 line blank ball
        for (int i = 0; i < (2 * m_RowWidth - 1) * 3; ++i)
        {
            PuzzleBobble.BallInfo info = new PuzzleBobble.BallInfo();
            info.tag = string.Empty;
            m_PB.AddOneStaticBallInfo(info);
        }
        
        //add top line ball
        int configIndex = UnityEngine.Random.Range(0, m_Config.Count);
        if (isDebug)
        {
            configIndex = m_DebugConfigNum;
        }
        var tags = m_Config[configIndex];
        // Runs once per layout tag, then once for each of 2 * m_RowWidth - 1 top anchors. The
        // anchors carry no tag, so CheckGameIsFinished ignores them.
        for (int i = 0; i < tags.Count + (2 * m_RowWidth - 1); ++i)
        {
            GameObject goBubble = null;
            if (i < tags.Count)
            {
                // An empty tag creates no object. Its info is still added with null userData,
                // which InsertDynamicBall reads as a free slot.
                if (tags[i] != string.Empty)
                {
                    goBubble = Instantiate(Resources.Load<GameObject>("UI/P011Bubble1/Prefabs/" + tags[i]), m_BobbleNode.transform, false);
                }
                PuzzleBobble.BallInfo info = new PuzzleBobble.BallInfo();
                info.tag = tags[i];
                info.userData = goBubble;
                m_PB.AddOneStaticBallInfo(info);
            }
            else
            {
                goBubble = Instantiate(Resources.Load<GameObject>("UI/P011Bubble1/Prefabs/top"), m_BobbleNode.transform, false);
                PuzzleBobble.BallInfo info = new PuzzleBobble.BallInfo();
                info.userData = goBubble;
                info.isTop = true;
                m_PB.AddOneStaticBallInfo(info);
            }

            // The info just added carries the row and column that AddOneStaticBallInfo assigned,
            // and these set the bubble's position.
            var lastInfo = m_PB.ballInfosList[m_PB.ballInfosList.Count - 1];
            if (goBubble != null)
            {
                // Wider rows start at x = 0, and the other rows shift half a spacing so their
                // balls sit between those above and below. y = rowIndex * 0.866 * spacing, so with
                // spacing 1 row 4 sits at about 3.46.
                if (lastInfo.isWiderRow)
                {
                    goBubble.transform.localPosition = new Vector3(lastInfo.columnIndex * m_Spacing, lastInfo.rowIndex * m_Spacing * 0.5f / Mathf.Tan(Mathf.PI / 6f), 0);
                }
                else
                {
                    goBubble.transform.localPosition = new Vector3(lastInfo.columnIndex * m_Spacing + m_Spacing * 0.5f, lastInfo.rowIndex * m_Spacing * 0.5f / Mathf.Tan(Mathf.PI / 6f), 0);
                }
            }
        }

        DataManagerShortcuts.SaveUserData(m_BobbleNode, "PB", m_PB);
        // Centres the grid on the node's original x. With width 11 and spacing 1 the offset is -5,
        // so columns 0 to 10 span -5 to 5.
        float offset = -(m_RowWidth - 1) * m_Spacing * 0.5f;
        m_BobbleNode.transform.position = m_BobbleNode.transform.position + new Vector3(offset, 0, 0);
        // Baseline for the warning line and the first downward move.
        m_LastLowestBallRowIndex = m_PB.GetLowestBallRowIndex();
    }

    /// <summary>
    /// Receives PuzzleBobble's result for an insertion: the inserted object, the matched objects
    /// and the objects now unsupported. The bomb path and the colour path each pop their matches on
    /// a timer, then move the board and spawn the next ball or finish. The code after both paths
    /// runs at once: it marks statuses, drops the orphans and jolts the surrounding matched balls.
    /// </summary>
    void Callback(PuzzleBobble pb, string insertedTag, object insertObj, List<object> matchedList, List<object> willFallList)
    {
        // For a bomb the matched list includes the bomb itself. It plays the explosion and is
        // destroyed at about 10/12 s, while the other balls are destroyed at 2/12 s.
        if (insertedTag == "bomb")
        {
            List<GameObject> bombedBalls = new List<GameObject>();
            foreach (var o in matchedList)
            {
                GameObject go = (GameObject)o;
                go.GetComponent<Collider2D>().enabled = false;
                if (o == insertObj)
                {
                    SkeletonAnimation ska = go.GetComponent<SkeletonAnimation>();
                    ska.state.SetAnimation(0, "aniBoomboom", false);
                    Common.StopSoundEffect("P011:p011_boomReady");
                    Common.PlaySoundEffect("P011:p011_boom");
                }
                else
                {
                    bombedBalls.Add(go);
                }
                var p011Ball = go.GetComponent<P011Ball>();
                p011Ball.status = P011Ball.BallStatus.DESTROY;
            }

            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(2f / 12f);
            sequence.AppendCallback(() => {
                foreach (var go in bombedBalls)
                {
                    Destroy(go);
                }
            });
            sequence.AppendInterval(8f / 12f);
            sequence.AppendCallback(() => {
            CalculateAndMoveBubbleNodeHeight(()=> {
                if (!CheckGameIsFinished())
                {
                    CreateDynamicBall();
                }
                else
                {
                    Debug.Log("GameFinish");
                    Sequence delaySequence = DOTween.Sequence();
                    delaySequence.AppendInterval(1f);
                    delaySequence.AppendCallback(()=> {
                        GameFinishFunc();
                    });

                    if (CheckCanTakePhoto())
                    {
                        TakePhotoInGame();
                    }
                }
            });
            // The bomb is not in bombedBalls, so it is removed here, right after the board move
            // begins.
            Destroy((GameObject)insertObj);
            });
        }
        else
        {
            // A looping sequence pops one matched ball every 1/20 s. With 3 matches, ticks 1 to 3
            // pop them and tick 4 kills every tween with the id "Callback", this loop included,
            // before moving the board.
            var index = 0;
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(1f / 20f);
            sequence.AppendCallback(() =>
            {
                if (index >= matchedList.Count)
                {
                    DOTween.Kill("Callback");

                    CalculateAndMoveBubbleNodeHeight(()=> {
                        if (!CheckGameIsFinished())
                        {
                            CreateDynamicBall();
                        }
                        else
                        {
                            Debug.Log("GameFinish");
                            Sequence delaySequence = DOTween.Sequence();
                            delaySequence.AppendInterval(1f);
                            delaySequence.AppendCallback(()=> {
                                GameFinishFunc();
                            });

                            if (CheckCanTakePhoto())
                            {
                                TakePhotoInGame();
                            }
                        }
                        
                    });
                    
                }
                else
                {
                    GameObject go = (GameObject)matchedList[index];
                    var ska = go.GetComponent<SkeletonAnimation>();
                    // The ball is hidden and its collider turned off at once. It is destroyed 2 s
                    // later so the particles parented to it can finish.
                    go.GetComponent<MeshRenderer>().enabled = false;
                    go.GetComponent<Collider2D>().enabled = false;
                    Destroy(go, 2f);
                    index++;

                    var tag = go.GetComponent<P011Ball>().tag;
                    // Capitalises the first letter of the tag to build the prefab name: "red"
                    // becomes "Red".
                    var tagInUpcase = tag.Substring(0, 1).ToUpper() + tag.Substring(1);
                    var particles = Instantiate(Resources.Load<GameObject>("Particles/p011_popDie" + tagInUpcase), go.transform, false);
                    particles.GetComponent<ParticleSystem>().Play();
                    Destroy(particles, 2f);

                    Common.PlaySoundEffect("P011:p011_popOut");
                }
            });
            sequence.SetLoops(-1);
            sequence.SetId("Callback");
        }

        // These statuses are set straight away, before any timed pop runs.
        foreach (var o in matchedList)
        {
            GameObject go = (GameObject)o;
            go.GetComponent<P011Ball>().status = P011Ball.BallStatus.DESTROY;
        }

        // Each orphan becomes FALL now and gets gravity 3 after 0.2 s. Int Random.Range excludes
        // the maximum, so the force is -25..25 in x and -50..50 in y.
        foreach (var o in willFallList)
        {
            GameObject go = (GameObject)o;
            go.GetComponent<P011Ball>().status = P011Ball.BallStatus.FALL;
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(1f / 5f);
            sequence.AppendCallback(() => {
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                rb.gravityScale = 3f;
                rb.AddForce(new Vector2(UnityEngine.Random.Range(-25, 26), UnityEngine.Random.Range(-50, 51)));
            });
        }

        // Every matched ball except the inserted one is pushed away from it and back over 0.2 s.
        // The push is 0.1 / distance, so a ball 0.5 away moves 0.2 and one 2 away moves 0.05.
        // DOBlendableMoveBy lets overlapping pushes add up.
        foreach (var o in matchedList)
        {
            if (o == insertObj)
            {
                continue;
            }
            GameObject blowBall = (GameObject)o;
            Vector3 dir = ((GameObject)insertObj).transform.position - blowBall.transform.position;
            Vector3 finalDir = -dir.normalized;
            float magnitude = (1 / dir.magnitude) * 0.1f;
            Sequence sequenceDir = DOTween.Sequence();
            sequenceDir.Append(blowBall.transform.DOBlendableMoveBy(new Vector3(finalDir.x, finalDir.y, 0) * magnitude, 0.1f));
            sequenceDir.Append(blowBall.transform.DOBlendableMoveBy(new Vector3(-finalDir.x, -finalDir.y, 0) * magnitude, 0.1f));

            SkeletonAnimation ska = blowBall.GetComponent<SkeletonAnimation>();
            ska.state.SetAnimation(0, "aniPopHit", false);
            ska.state.AddAnimation(0, "aniPopIdle", true, 0);
        }
    }

    void InitTouchEvent()
    {
        TouchEventTrigger t = TouchEventTrigger.GetTrigger(GameObject.Find("touchEventArea"));
        t.onTouchBegan += OnTouchBegan;
        t.onTouchMoved += OnTouchMoved;
        t.onTouchEnded += OnTouchEnded;
    }

    /// <summary>
    /// The lock and touch checks live only here. OnTouchMoved and OnTouchEnded do not repeat them.
    /// </summary>
    void OnTouchBegan(GameObject go, TouchEventData data)
    {
        if (!m_TouchEnabled)
        {
            data.trigger.BreakMovedAndEnded();
            return;
        }

        if (GameIsLock())
        {
            data.trigger.BreakMovedAndEnded();
            return;
        }

        Vector3 aim = data.worldPosition - m_ShootPoint.transform.position;
        // Vector3.Angle gives 0..180, and the sign of y makes aims below the shoot point negative.
        // An aim of (1,1) gives 45 and (1,-1) gives -45. Only 10..170 is accepted.
        float angle = Vector3.Angle(aim, Vector3.right) * Mathf.Sign(aim.y);
        if (angle < 10 || angle > 170)
        {
            return;
        }
        Vector2 shootDir = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));

        List<Vector3> vertexPath = new List<Vector3>();
        CalculateRayPath(m_ShootPoint.transform.position, shootDir, ref vertexPath);

        // The previous dots go back to pool 0 before the new path is drawn.
        var children = JalroTec.GetChildren(m_DotsNode.transform);
        foreach (var childTrs in children)
        {
            m_Pool.RecycleGameObject(0, childTrs.gameObject);
        }
        var lerpPath = JalroTec.LerpPath(vertexPath, 0.5f);
        foreach (var p in lerpPath)
        {
            GameObject dot = m_Pool.GetGameObject(0);
            dot.transform.parent = m_DotsNode.transform;
            dot.transform.position = p;
        }

        //candy转向
        Transform candyTrs = m_Candy.transform;
        // A negative x scale turns the candy toward aims on the right, below 90°.
        if (angle < 90f)
        {
            candyTrs.localScale = new Vector3(Mathf.Abs(candyTrs.localScale.x) * -1, candyTrs.localScale.y, candyTrs.localScale.z);
        }
        else if (angle >= 90f)
        {
            candyTrs.localScale = new Vector3(Mathf.Abs(candyTrs.localScale.x), candyTrs.localScale.y, candyTrs.localScale.z);
        }
    }

    /// <summary>
    /// Same aim handling as OnTouchBegan, except that an aim out of range clears the dots instead
    /// of leaving them.
    /// </summary>
    void OnTouchMoved(GameObject go, TouchEventData data)
    {
        Vector3 aim = data.worldPosition - m_ShootPoint.transform.position;
        float angle = Vector3.Angle(aim, Vector3.right) * Mathf.Sign(aim.y);
        if (angle < 10 || angle > 170)
        {
            var dots = JalroTec.GetChildren(m_DotsNode.transform);
            foreach (var childTrs in dots)
            {
                m_Pool.RecycleGameObject(0, childTrs.gameObject);
            }
            return;
        }

        Vector3 shootDir = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));

        List<Vector3> vertexPath = new List<Vector3>();
        CalculateRayPath(m_ShootPoint.transform.position, shootDir, ref vertexPath);

        var children = JalroTec.GetChildren(m_DotsNode.transform);
        foreach (var childTrs in children)
        {
            m_Pool.RecycleGameObject(0, childTrs.gameObject);
        }
        var lerpPath = JalroTec.LerpPath(vertexPath, 0.5f);
        foreach (var p in lerpPath)
        {
            GameObject dot = m_Pool.GetGameObject(0);
            dot.transform.parent = m_DotsNode.transform;
            dot.transform.position = p;
        }

        //candy转向
        Transform candyTrs = m_Candy.transform;
        if (angle < 90f)
        {
            candyTrs.localScale = new Vector3(Mathf.Abs(candyTrs.localScale.x) * -1, candyTrs.localScale.y, candyTrs.localScale.z);
        }
        else if (angle >= 90f)
        {
            candyTrs.localScale = new Vector3(Mathf.Abs(candyTrs.localScale.x), candyTrs.localScale.y, candyTrs.localScale.z);
        }
    }

    /// <summary>
    /// Dots are cleared first. A release outside 10..170 throws nothing and leaves m_TouchEnabled
    /// set, so the player can aim again.
    /// </summary>
    void OnTouchEnded(GameObject go, TouchEventData data)
    {
        var children = JalroTec.GetChildren(m_DotsNode.transform);
        foreach (var childTrs in children)
        {
            m_Pool.RecycleGameObject(0, childTrs.gameObject);
        }

        Vector3 aim = data.worldPosition - m_ShootPoint.transform.position;
        float angle = Vector3.Angle(aim, Vector3.right) * Mathf.Sign(aim.y);
        if (angle < 10 || angle > 170)
        {
            return;
        }
        P011Ball ballCom = m_BallFollower.transform.GetComponentInChildren<P011Ball>();
        if (ballCom != null)
        {
            SkeletonAnimation ska = m_Candy.GetComponent<SkeletonAnimation>();
            var toIdleTrackEntry = ska.state.SetAnimation(0, "aniThrowPop", false);
            ska.state.AddAnimation(0, "aniIdlePop", true, 0);

            // The launch waits 1/6 s to line up with the throw animation. angle and ballCom are
            // captured as they were at release.
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(1f / 6f);
            sequence.AppendCallback(() => {
                Debug.Log(ballCom.transform.position);
                ballCom.gameObject.transform.parent = m_ShootPoint.transform;
                ballCom.gameObject.transform.position = m_ShootPoint.transform.position;
                ShootDynamicBall(ballCom.gameObject, angle, m_BallSpeed);

                if (CheckCanTakePhoto())
                {
                    //概率触发统计
                    bool show = JalroTec.RandomProbability(5, 100);
                    if (show)
                    {
                        Sequence sequence2 = DOTween.Sequence();
                        sequence2.AppendInterval(0.1f);
                        sequence2.AppendCallback(() => {
                            TakePhotoInGame();
                        });
                    }
                }
            });
            // Cleared right away, not when the delayed launch runs, so a second release in that
            // gap finds touch disabled.
            m_TouchEnabled = false;

            Common.PlaySoundEffect("P011:p011_throwPop");
        }
    }

    /// <summary>
    /// Nothing spawns while a ball waits at the follower or the shoot point. Otherwise a bomb comes
    /// with RandomProbability(10, 100). If not, the pool holds each colour present in the four rows
    /// starting at the lowest occupied row, and one entry is picked at random. If no colour is
    /// found there, nothing spawns and touch is not re-enabled.
    /// </summary>
    void CreateDynamicBall()
    {
        if (m_ShootPoint.transform.childCount > 0 || m_BallFollower.transform.childCount > 0)
        {
            return;
        }
        List<string> tagPool = new List<string>();


        //概率
        if (JalroTec.RandomProbability(10, 100))
        {
            tagPool.Add("bomb");
        }
        else
        {
            // Counters in the order red, green, purple, yellow. Only their being non-zero matters.
            int[] cnt = new int[4];
            var ballInfosList = m_PB.ballInfosList;
            var lowestIndex = m_PB.GetLowestBallRowIndex();
            List<int> rowIndexList = new List<int>();
            rowIndexList.AddRange(m_PB.GetRowIndexBallInfosList(lowestIndex));
            rowIndexList.AddRange(m_PB.GetRowIndexBallInfosList(lowestIndex + 1));
            rowIndexList.AddRange(m_PB.GetRowIndexBallInfosList(lowestIndex + 2));
            rowIndexList.AddRange(m_PB.GetRowIndexBallInfosList(lowestIndex + 3));
            for (int i = 0; i < rowIndexList.Count; ++i)
            {
                int index = rowIndexList[i];
                if (ballInfosList[index].tag == "red")
                {
                    cnt[0]++;
                }
                else if (ballInfosList[index].tag == "green")
                {
                    cnt[1]++;
                }
                else if (ballInfosList[index].tag == "purple")
                {
                    cnt[2]++;
                }
                else if (ballInfosList[index].tag == "yellow")
                {
                    cnt[3]++;
                }
            }

            if (cnt[0] != 0)
            {
                tagPool.Add("red");
            }
            if (cnt[1] != 0)
            {
                tagPool.Add("green");
            }
            if (cnt[2] != 0)
            {
                tagPool.Add("purple");
            }
            if (cnt[3] != 0)
            {
                tagPool.Add("yellow");
            }
        }

        if (tagPool.Count > 0)
        {
            GameObject goBall = null;
            var ls = JalroTec.GetRandomListFromList(tagPool, 1);
            if (ls[0] != string.Empty)
            {
                goBall = Instantiate(Resources.Load<GameObject>("UI/P011Bubble1/Prefabs/" + ls[0]), m_BallFollower.transform, false);
                P011Ball ball = goBall.GetComponent<P011Ball>();
                ball.status = P011Ball.BallStatus.NOT_SHOOT;
            }

            //candy reflect
            SkeletonAnimation ska = m_Candy.GetComponent<SkeletonAnimation>();
            var toIdleTrackEntry = ska.state.SetAnimation(0, "aniGetPop", false);
            ska.state.AddAnimation(0, "aniIdlePop", true, 0);
            // Touch comes back only when aniGetPop completes, not when the queued idle loop
            // starts.
            toIdleTrackEntry.Complete += (entry) => {
                m_TouchEnabled = true;
            };

            if (ls[0] == "bomb")
            {
                Common.PlaySoundEffect("P011:p011_boomReady");
                // The voice line plays only for the first bomb, as tracked by user data on this
                // object.
                if (!DataManagerShortcuts.ContainsUserData(gameObject, "IsFirstGetBomb"))
                {
                    DataManagerShortcuts.SaveUserData(gameObject, "IsFirstGetBomb", true);
                    Common.PlaySoundEffect("Candy:p011_vo02");
                }
            }
        }
    }

    /// <summary>
    /// Reparenting to the bubble node makes the ball move with the board. At 45° and speed 20 the
    /// velocity is about (14.14, 14.14).
    /// </summary>
    void ShootDynamicBall(GameObject ball, float angle, float speed)
    {
        ball.transform.parent = m_BobbleNode.transform;
        ball.GetComponent<Collider2D>().isTrigger = false;
        Rigidbody2D rd = ball.GetComponent<Rigidbody2D>();
        float a = angle * Mathf.Deg2Rad;
        rd.velocity = new Vector2(Mathf.Cos(a) * speed, Mathf.Sin(a) * speed);
        var p011Ball = ball.GetComponent<P011Ball>();
        p011Ball.status = P011Ball.BallStatus.SHOOT;
    }

    /// <summary>
    /// 处理区间
    /// 1.  如果撞到壁则继续沿反方向（计算镜面反射）
    /// 2.  如果撞到墙则终止路径
    /// 3.  如果撞到球则终止路径
    /// </summary>
    void CalculateRayPath(Vector2 origin, Vector2 direction, ref List<Vector3> pathList)
    {
        // The origin is recorded only on the first call. Recursive calls after a bounce keep
        // appending to the same list.
        if (pathList.Count == 0)
        {
            pathList.Add(origin);
        }

        Vector2 pos = origin;
        Vector2 dir = direction;
        // Physics2D.RaycastAll returns hits by increasing distance. The loop stops at the first
        // side wall, top or ball, and passes over other colliders.
        RaycastHit2D[] rh2dList = Physics2D.RaycastAll(pos, dir);
        foreach (var rh2d in rh2dList)
        {
            // A hit exactly at the starting point is skipped, so after a bounce the wall the ray
            // starts on does not end the path.
            if (!rh2d.point.Equals(pos))
            {
                if (rh2d.collider.transform.name == "left" || rh2d.collider.transform.name == "right")
                {
                    pathList.Add(rh2d.point);
                    // Mirrors the x component for the next segment: (0.6, 0.8) continues as (-0.6,
                    // 0.8).
                    CalculateRayPath(rh2d.point, new Vector2(dir.x *= -1, dir.y), ref pathList);
                    break;
                }
                else if (rh2d.collider.transform.name == "top")
                {
                    pathList.Add(rh2d.point);
                    break;
                }
                else if (rh2d.collider.GetComponent<P011Ball>() != null)
                {
                    pathList.Add(rh2d.point);
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Classifies where the moving ball sits around the static one, in 60° sectors of the signed
    /// angle: 1 lower left, 2 lower right, 3 right, 4 upper right, 5 upper left, 6 left. An offset
    /// of (-0.5, -0.866) gives -120, which is sector 1.
    /// </summary>
    public int GetCollisionDirection(GameObject initiativeObj, GameObject passiveObj)
    {
        Vector3 temp = initiativeObj.transform.position - passiveObj.transform.position;
        float angle = Vector3.Angle(temp, Vector3.right) * Mathf.Sign(temp.y);
        if (angle >= -150 && angle < -90)
        {
            return 1;
        }
        if (angle >= -90 && angle < -30)
        {
            return 2;
        }
        if (angle >= -30 && angle < 30)
        {
            return 3;
        }
        if (angle >= 30 && angle < 90)
        {
            return 4;
        }
        if (angle >= 90 && angle < 150)
        {
            return 5;
        }
        if ((angle >= 150 && angle <= 180) || (angle >= -180 && angle < -150))
        {
            return 6;
        }

        return -1;
    }

    /// <summary>
    /// 插入动态球
    /// </summary>
    /// <param name="initiativeObj">主动碰撞物体，箭头球</param>
    /// <param name="passiveObj">被动碰撞物体，静态球</param>
    public void InsertDynamicBall(GameObject initiativeObj, GameObject passiveObj)
    {
        //计算索引
        int originalIndex = m_PB.GetBallInfoIndex(passiveObj);
        // If the hit ball is no longer in the grid, the collision is ignored.
        if (originalIndex == -1)
        {
            return;
        }
        var dir = GetCollisionDirection(initiativeObj, passiveObj);
        Vector3 finalPos = Vector3.zero;
        int index = -1;
        // Each sector picks the neighbouring slot and its local position. Diagonals sit ±0.5
        // spacing in x and ±0.866 spacing in y, matching the row height used in InitPuzzleBobble.
        if (dir == 1)
        {
            index = m_PB.GetLeftDownBallInfoIndex(originalIndex);
            finalPos = passiveObj.transform.localPosition + new Vector3(-m_Spacing * 0.5f, -m_Spacing * 0.5f * Mathf.Tan(Mathf.PI / 3f));
        }
        else if (dir == 2)
        {
            index = m_PB.GetRightDownBallInfoIndex(originalIndex);
            finalPos = passiveObj.transform.localPosition + new Vector3(m_Spacing * 0.5f, -m_Spacing * 0.5f * Mathf.Tan(Mathf.PI / 3f));
        }
        else if (dir == 3)
        {
            index = m_PB.GetRightBallInfoIndex(originalIndex);
            finalPos = passiveObj.transform.localPosition + new Vector3(m_Spacing, 0);
        }
        else if (dir == 4)
        {
            index = m_PB.GetRightUpBallInfoIndex(originalIndex);
            finalPos = passiveObj.transform.localPosition + new Vector3(m_Spacing * 0.5f, m_Spacing * 0.5f * Mathf.Tan(Mathf.PI / 3f));
        }
        else if (dir == 5)
        {
            index = m_PB.GetLeftUpBallInfoIndex(originalIndex);
            finalPos = passiveObj.transform.localPosition + new Vector3(-m_Spacing * 0.5f, m_Spacing * 0.5f * Mathf.Tan(Mathf.PI / 3f));
        }
        else if (dir == 6)
        {
            index = m_PB.GetLeftBallInfoIndex(originalIndex);
            finalPos = passiveObj.transform.localPosition + new Vector3(-m_Spacing, 0);
        }

        // The grid has no neighbour in that direction, so the thrown ball is removed and a new one
        // requested. Unity defers Destroy to the end of the frame, so the component is still
        // reachable for the status change.
        if (index == -1)
        {
            Debug.LogWarning("The ballInfosList of PB does not contain this index!");
            Destroy(initiativeObj);
            CreateDynamicBall();

            P011Ball p011Ball = initiativeObj.GetComponent<P011Ball>();
            p011Ball.status = P011Ball.BallStatus.DESTROY;
        }
        else
        {
            // Only a slot with no object takes the ball. Otherwise only the sound below plays.
            if (m_PB.ballInfosList[index].userData == null)
            {
                P011Ball p011Ball = initiativeObj.GetComponent<P011Ball>();
                p011Ball.status = P011Ball.BallStatus.INSERT;
                // PuzzleBobble reports matches and orphans for this insertion through Callback.
                m_PB.InsertDynamicBallInfo(p011Ball.tag, initiativeObj, index, new PuzzleBobble.InsertDynamicBallInfoAction(Callback));

                //计算插入最终位置
                initiativeObj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                initiativeObj.transform.DOLocalMove(finalPos, 0.1f);

                //关闭碰撞
                initiativeObj.GetComponent<Collider2D>().isTrigger = true;

                //警戒线是否碰撞到了
                if (p011Ball.status == P011Ball.BallStatus.INSERT && m_PB.ballInfosList[index].rowIndex < m_LastLowestBallRowIndex - 3)
                {
                    Debug.Log("The ball below warning line!");
                    m_PB.BlankBallInfo(index);
                    p011Ball.status = P011Ball.BallStatus.FALL;
                    Rigidbody2D rb = initiativeObj.GetComponent<Rigidbody2D>();
                    rb.gravityScale = 3f;
                    rb.AddForce(new Vector2(UnityEngine.Random.Range(-25, 26), UnityEngine.Random.Range(-50, 51)));
                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(1f / 10f);
                    sequence.AppendCallback(() => {
                        CreateDynamicBall();
                    });
                    
                    GameObject goLine = GameObject.Find("line");
                    Animator an = goLine.GetComponent<Animator>();
                    an.Play("line@bottomLineCrush", 0, 0);
                    Common.PlaySoundEffect("P007:p007_2");
                    if (!Common.IsPlaySoundEffect("Candy:p011_vo03"))
                    {
                        Common.PlaySoundEffect("Candy:p011_vo03");
                    }
                }

                BallsCollisionAnimation(index, initiativeObj.transform.position);
            }
        }
        // Plays for every call that gets past the index lookup.
        Common.PlaySoundEffect("P011:p011_popReady");
    }

    /// <summary>
    /// Gathers slots within ring 2 of the insertion, as GetBallInfoIndexListInTheRing returns them.
    /// It keeps tagged, non-top balls other than the inserted one whose status is INSERT, and
    /// pushes each one away by 0.1 / distance, then back.
    /// </summary>
    void BallsCollisionAnimation(int insertedIndex, Vector3 insertedPos)
    {
        List<int> ringIndex = new List<int>();
        List<GameObject> nearBalls = new List<GameObject>();
        m_PB.GetBallInfoIndexListInTheRing(insertedIndex, 2, ref ringIndex);
        foreach (var index in ringIndex)
        {
            var info = m_PB.ballInfosList[index];
            if (!string.IsNullOrEmpty(info.tag) && !info.isTop && index != insertedIndex)
            {
                GameObject go = (GameObject)info.userData;
                P011Ball ball = go.GetComponent<P011Ball>();
                if (ball.status == P011Ball.BallStatus.INSERT)
                {
                    nearBalls.Add(go);
                }
            }
        }

        foreach (var blowBall in nearBalls)
        {
            Vector3 dir = blowBall.transform.position - insertedPos;
            Vector3 finalDir = dir.normalized;
            float magnitude = (1 / dir.magnitude) * 0.1f;
            Sequence sequenceDir = DOTween.Sequence();
            sequenceDir.Append(blowBall.transform.DOBlendableMoveBy(new Vector3(finalDir.x, finalDir.y, 0) * magnitude, 0.1f));
            sequenceDir.Append(blowBall.transform.DOBlendableMoveBy(new Vector3(-finalDir.x, -finalDir.y, 0) * magnitude, 0.1f));

            SkeletonAnimation ska = blowBall.GetComponent<SkeletonAnimation>();
            ska.state.SetAnimation(0, "aniPopHit", false);
            ska.state.AddAnimation(0, "aniPopIdle", true, 0);
        }
    }

    /// <summary>
    /// Lowers the board only when the lowest row index has risen, and never raises it. An empty
    /// board counts as highest - 3. A new lowest row is capped at highest - 3. Example: highest 20,
    /// baseline 10, new lowest 13 gives a 3-row drop of about 2.6 spacing over 1.2 s, with the
    /// callback after the tween. A new lowest of 18 is capped to 17.
    /// </summary>
    void CalculateAndMoveBubbleNodeHeight(TweenCallback callback = null)
    {
        int highestIndex = m_PB.GetHighestBallRowIndex();
        int lastLowestIndex = m_LastLowestBallRowIndex;
        int lowestIndex = m_PB.GetLowestBallRowIndex();
        if (lowestIndex == -1)
        {
            lowestIndex = highestIndex + 1 - 4;
        }

        if (lowestIndex - lastLowestIndex > 0)
        {
            lowestIndex = lowestIndex <= highestIndex + 1 - 4 ? lowestIndex : highestIndex + 1 - 4;


            Vector3 offset = -new Vector3(0, m_Spacing * 0.5f / Mathf.Tan(Mathf.PI / 6f), 0) * (lowestIndex - lastLowestIndex);
            Tweener tweener = m_BobbleNode.transform.DOBlendableMoveBy(offset, 0.4f * (lowestIndex - lastLowestIndex));
            tweener.onComplete = () => {
                if (callback != null)
                {
                    callback();
                }
            };
            // The baseline updates at once, before the tween finishes.
            m_LastLowestBallRowIndex = lowestIndex;
        }
        else
        {
            // With no move, the callback runs synchronously.
            if (callback != null)
            {
                callback();
            }
        }
    }

    /// <summary>
    /// True when no info carries a tag. Blanks and top anchors have none, so only coloured or bomb
    /// balls count.
    /// </summary>
    bool CheckGameIsFinished()
    {
        var ballInfosList = m_PB.ballInfosList;
        int count = 0;
        foreach (var ball in ballInfosList)
        {
            if (!string.IsNullOrEmpty(ball.tag))
            {
                count += 1;
            }
        }

        if (count == 0)
        {
            return true;
        }
        return false;
    }

    void UIStart()
    {
        m_UI_Start.SetActive(true);
    }

    void UIFinish()
    {
        m_UI_Finish.SetActive(true);
    }

    protected override void GameRealStart()
    {
        m_GameIsLock = false;
    }

    bool GameIsLock()
    {
        return m_GameIsLock;
    }

    /// <summary>
    /// The candy starts 5 units below its placed position and rises at 5 units/s, so the trip takes
    /// 1 s before the callback runs.
    /// </summary>
    void CandyIn(TweenCallback callback = null)
    {
        GameObject candy = m_Candy;
        SkeletonAnimation ska = candy.GetComponent<SkeletonAnimation>();
        var finalPos = candy.transform.position;
        candy.transform.position = candy.transform.position + new Vector3(0, -5, 0);
        float speed = 5f;
        var distance = candy.transform.position - finalPos;
        var dist = distance.magnitude;
        Tweener tw = candy.transform.DOMove(finalPos, dist / speed);
        tw.onComplete = () => {
            if (callback != null)
            {
                callback();
            }
        };
        Common.PlaySoundEffect("Common:moveback");
    }

    /// <summary>
    /// Turning off the touch area's collider blocks aiming until HideHint re-enables it.
    /// </summary>
    void ShowHint()
    {
        m_Tutorial.SetActive(true);

        GameObject.Find("touchEventArea").GetComponent<Collider2D>().enabled = false;
        Common.PlaySoundEffect("Candy:p011_vo01");
    }

    /// <summary>
    /// The tutorial's collider goes off first so it cannot be dismissed twice. The touch area comes
    /// back after the 7/12 s out animation.
    /// </summary>
    public void HideHint()
    {
        m_Tutorial.GetComponent<Collider2D>().enabled = false;

        Animator con = m_Tutorial.GetComponent<Animator>();
        con.Play("tutorial@out", 0, 0);

        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(7f / 12f);
        sequence.AppendCallback(() => {
            m_Tutorial.SetActive(false);
            GameObject.Find("touchEventArea").GetComponent<Collider2D>().enabled = true;
        });
    }
}
