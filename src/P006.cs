/*
 * Runs a level where a segmented snake monster sits on a 15-cell grid inside a house and the
 * player defeats it by tracing its segments. After an intro drop-in, each round has the monster
 * wander, then walk along a randomly chosen configured path. It then waits for the player to drag
 * across its segments, and a per-round Fill object judges that trace. A finished trace sends the
 * candy to the head and along the traced segments, hitting each one, and lowers the health bar by
 * one step; at zero hits the monster explodes and the level ends. State passes between methods
 * through per-object user data keys such as "Index", "NextIndex", "FillObject" and "ConfigNumber",
 * and through DOTween ids that are polled and killed to coordinate the looping animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using Spine.Unity;
using Spine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine.Rendering;

/// <summary>
/// Page controller built on PBase's lifecycle hooks. SuperAwake prepares the lists, SuperStart
/// builds the scene objects, and OnFinishLoading starts the intro.
/// </summary>
public class P006 : PBase
{
    /// <summary>
    /// When true, SuperAwake skips InData and GameFinishFunc skips OutData, so no play time is
    /// added to the GameManager total.
    /// </summary>
    public bool isDebug;

    // data
    private List<GameObject> m_HousesList;
    /// <summary>
    /// Background grid of 15 blank cells whose userData are the "junksBlank" cell objects. It
    /// supplies cell positions, neighbour lookups and the sprites that get highlighted. It is
    /// separate from the per-round Fill stored under "FillObject", whose userData are monster
    /// segments.
    /// </summary>
    private Fill m_OriginalFill;

    private List<GameObject> m_MonsterBodysList;
    /// <summary>
    /// Starting cell index of each segment in m_OriginalFill, head first. Each value must lie in
    /// 0..14, and the list order fixes which segment follows which.
    /// </summary>
    public List<int> m_MonsterBodysOriginalIndexList;

    /// <summary>
    /// Distance between neighbouring cell centres in junkNode local units; InitMonster lays cells
    /// out at column * spacing and -row * spacing.
    /// </summary>
    public float m_Spacing = 1.0f;

    [SerializeField]
    public List<PathInfo> m_PathConfig;

    public GameObject m_CandyPosition;
    /// <summary>
    /// Candy position from the last frame in which it moved; Update compares against it to pick the
    /// sprite's facing.
    /// </summary>
    private Vector3 m_CandyLastPosition;

    /// <summary>
    /// Remaining successful traces before the boss dies. UIBarReduce decrements it, and
    /// CheckGameIsFinished ends the game when it reaches exactly 0.
    /// </summary>
    public int m_HitCount = 5;
    /// <summary>
    /// Fraction of the health bar removed per hit, 1 / m_HitCount at awake time; for example, 5
    /// hits gives 0.2 per hit.
    /// </summary>
    private float m_ReduceOneTime;

    public GameObject m_UI_Bar;
    public GameObject m_UI_BossIn;
    public GameObject m_UI_Success;

    /// <summary>
    /// When set, the head stops choosing new cells in free-wander mode, so each segment finishes
    /// its current step and the chain comes to rest. It has no effect in path mode, and
    /// MoveAllMonsterBody clears it.
    /// </summary>
    private bool m_StopMoveMonster;

    /// <summary>
    /// Only true between CreateMonsterFillObject and the next MoveAllMonsterBody or
    /// StopBossBehaviour. Touch handlers reject input while it is false, so the trace can only
    /// start once the monster has stopped on its path.
    /// </summary>
    private bool m_TouchEnabled;

    /// <summary>
    /// Starts true and is cleared only by GameRealStart; while set, OnTouchBegan rejects every
    /// touch.
    /// </summary>
    private bool m_GameIsLock = true;

    // take photo
    private Texture2D m_ScreenShotTex;

    // finger hint
    public SpriteRenderer m_FingerSprite;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P006;
    }
    
    /// <summary>
    /// InitSceneData must run here, before SuperStart, because InitGameObjects adds to the lists it
    /// creates.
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

    protected override void SuperStart()
    {
        base.SuperStart();

        InitGameObjects();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    /// <summary>
    /// Intro sequence: after 1 s the segments drop in, and when the head lands the bar, boss banner
    /// and candy reaction start together. After a further 2 s the body swings for 3 s, then the
    /// first BossBehaviour round begins. The start time is saved straight away so OutData can
    /// measure the whole session.
    /// </summary>
    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();

        DOTween.Sequence().AppendInterval(1.0f).AppendCallback(()=> {
            MonsterIn(()=> {
                DOTween.Sequence().AppendInterval(2.0f).AppendCallback(() => {
                    BossSwing(() => {
                        BossBehaviour();
                    });

                    Common.PlaySoundEffect("Candy:p006_vo02");
                    // vo02 is started and then stopped at once if the game is still locked after
                    // CheckGameLock.
                    CheckGameLock();
                    if (m_GameIsLock)
                    {
                        Common.StopSoundEffect("Candy:p006_vo02");
                    }
                });

                UIBarIn();

                UIBossIn();

                CandyAmazedAnimation();

                Common.PlaySoundEffect("Snake:bossname");
            });

            Common.PlaySoundEffect("Candy:p006_vo01");
        });

        // Stored on the page object as Time.fixedTime; OutData subtracts it from the fixed time at
        // finish.
        DataManagerShortcuts.SaveUserData(gameObject, "StartTime", Time.fixedTime);
    }

    private void InitSceneData()
    {
        m_HousesList = new List<GameObject>();
        m_MonsterBodysList = new List<GameObject>();

        // Seeded with the initial position so the first Update sees no movement and leaves the
        // candy's facing as authored.
        m_CandyLastPosition = m_CandyPosition.transform.position;

        // For example, m_HitCount 4 gives 0.25, so four hits empty the bar; a value of 0 here
        // would give an infinite step.
        m_ReduceOneTime = 1.0f / m_HitCount;
    }

    /************************************Data***********************************/
    private void InData()
    {

    }

    private void OutData()
    {
        // Elapsed fixed time since OnFinishLoading; for example, a start of 3.0 and a finish at
        // 48.5 adds 45.5 seconds to GameManager's P005Time.
        float startTime = (float)DataManagerShortcuts.GetUserData(gameObject, "StartTime");
        float deltaTime = Time.fixedTime - startTime;
        
        Singleton<GameManager>.Instance.P005Time += deltaTime;
    }

    /*************************************InitGameObject**************************/
    private void InitGameObjects()
    {
        // InitMonster finds the house by the name "mainHouse", so the houses must be created
        // first.
        InitHouses();
        InitMonster();
    }

    /// <summary>
    /// The success banner, particles and win sound fire at once. After 2 s the time is recorded and
    /// the candy flies off screen before FinishGame is called.
    /// </summary>
    private void GameFinishFunc()
    {
        DOTween.Sequence().AppendInterval(2.0f).AppendCallback(() => {
            if (!isDebug)
            {
                OutData();
            }

            CandyFlyOut(()=> {
                FinishGame();
            });
        });

        UISuccess();

        CandyUtils.ShowParticles("Particles/finish", GameObject.Find("Art"), 0.0f, true);
        Common.PlaySoundEffect("Common:win");
    }

    /**************************Candy**********************/
    private void InitCandy()
    {

    }

    /**************************Houses****************************/
    private void InitHouses()
    {
        // The first copy is named "mainHouse" and offset by (1 - 1) * 13.63 = 0, so it stays where
        // the prefab puts it. Only this copy goes into m_HousesList.
        GameObject parent = GameObject.Find("Art");
        GameObject houseObj = Instantiate(Resources.Load<GameObject>("UI/P005Clean1/Prefabs/house"), parent.transform, false);
        houseObj.name = "mainHouse";
        m_HousesList.Add(houseObj);
        houseObj.transform.position += new Vector3((m_HousesList.Count - 1) * 13.63f, 0, 0);
        houseObj.transform.Find("trash2a").gameObject.SetActive(false);

        houseObj = Instantiate(Resources.Load<GameObject>("UI/P005Clean1/Prefabs/house"), parent.transform, false);
        // Decorative neighbour house shifted 13.63 units left of its prefab position; it keeps the
        // prefab's name.
        houseObj.transform.position += new Vector3(-13.63f, 0, 0);
        houseObj.transform.Find("trash2a").gameObject.SetActive(false);

        houseObj = Instantiate(Resources.Load<GameObject>("UI/P005Clean1/Prefabs/house"), parent.transform, false);
        // m_HousesList still holds one entry here, so this copy is shifted 1 * 13.63 units right,
        // flanking the main house on the other side.
        houseObj.transform.position += new Vector3(m_HousesList.Count * 13.63f, 0, 0);
        houseObj.transform.Find("trash2a").gameObject.SetActive(false);
    }

    /***********************************Monster***************************/
    private void InitMonster()
    {
        GameObject houseObj = GameObject.Find("mainHouse");
        Transform junkNode = houseObj.transform.Find("junkNode");

        // 生成原始的Fill对象
        m_OriginalFill = Fill.Create(5);

        // Builds 15 blank background cells under junkNode. Each cell is positioned from the row
        // and column read back from the entry just added to the Fill, so rows run downward in y.
        for(int i = 0; i < 15; ++i)
        {
            GameObject gridObj = Instantiate(Resources.Load<GameObject>("UI/P005Clean1/Prefabs/junksBlank"), junkNode, false);
            Fill.GridInfo gridInfo = new Fill.GridInfo();
            gridInfo.GridStatus = Fill.GridStatus.BLANK;
            gridInfo.userData = gridObj;
            m_OriginalFill.AddOneGridInfo(gridInfo);

            Fill.GridInfo lastInfo = m_OriginalFill.gridInfos[m_OriginalFill.gridInfos.Count - 1];
            gridObj.transform.localPosition = new Vector3(lastInfo.columnIndex * m_Spacing, -lastInfo.rowIndex * m_Spacing, 0);

            BoxCollider2D boxCollider = gridObj.GetComponent<BoxCollider2D>();
            if (boxCollider != null)
            {
                // Background cells must not catch touches; only segment colliders take part in
                // tracing.
                boxCollider.enabled = false;
            }
        }

        // 计算gridObject平均位置
        Vector3 sumPosition = Vector3.zero;
        // Centres the grid on junkNode: the mean local cell position is subtracted from the node's
        // position. If the cells span columns 0–4 and rows 0–2 at spacing 1, the mean is (2, -1)
        // and the node moves by (-2, 1).
        foreach(Fill.GridInfo gridInfo in m_OriginalFill.gridInfos)
        {
            GameObject gridObj = (GameObject)gridInfo.userData;
            sumPosition += gridObj.transform.localPosition;
        }
        
        // 校正各个UserObj（也就是gridObject）的位置到正中心
        if (m_OriginalFill.gridInfos.Count > 0)
        {
            Vector3 averagePosition = sumPosition / m_OriginalFill.gridInfos.Count;
            junkNode.position -= averagePosition;
        }

        // 生成怪物Body，最前面的为怪物头部
        foreach(int originalIndex in m_MonsterBodysOriginalIndexList)
        {
            Fill.GridInfo gridInfo = m_OriginalFill.gridInfos[originalIndex];
            GameObject gridObj = (GameObject)gridInfo.userData;

            GameObject bodyObj;
            if (m_MonsterBodysList.Count == 0)
            {
                bodyObj = Instantiate(Resources.Load<GameObject>("UI/P006Clean2/Prefabs/snakeHead"), junkNode, false);
            }
            else
            {
                bodyObj = Instantiate(Resources.Load<GameObject>("UI/P006Clean2/Prefabs/snakeBody"), junkNode, false);
            }

            bodyObj.transform.position = gridObj.transform.position;

            SortingGroup sortingGroup = bodyObj.GetComponent<SortingGroup>();
            sortingGroup.sortingOrder -= m_MonsterBodysList.Count;

            // Index equal to NextIndex means the segment is at rest; MoveMonsterBody only starts a
            // step when they differ.
            DataManagerShortcuts.SaveUserData(bodyObj, "Index", originalIndex);
            DataManagerShortcuts.SaveUserData(bodyObj, "NextIndex", originalIndex);

            m_MonsterBodysList.Add(bodyObj);

            TouchEventTrigger trigger = TouchEventTrigger.GetTrigger(bodyObj);
            trigger.onTouchBegan += OnTouchBegan;
            trigger.onTouchMoved += OnTouchMoved;
            trigger.onTouchEnded += OnTouchEnded;

            // Segments stay hidden until MonsterIn drops them in.
            bodyObj.SetActive(false);
        }
    }

    /// <summary>
    /// Reveals segments tail first, one every 0.15 s. Each one records its resting local position,
    /// jumps 5 units up, and bounces back over 0.75 s. Because the head is appended last, the
    /// callback runs when the whole chain has landed; with four segments the head appears at 0.6 s
    /// and lands at 1.35 s.
    /// </summary>
    private void MonsterIn(TweenCallback callback = null)
    {
        Sequence sequence = DOTween.Sequence();

        for(int i = m_MonsterBodysList.Count - 1; i >= 0; --i)
        {
            GameObject body = m_MonsterBodysList[i];
            int temp = i;
            sequence.AppendInterval(0.15f).AppendCallback(()=> {
                body.SetActive(true);
                DataManagerShortcuts.SaveCurrentLocalPosition(body);
                body.transform.localPosition += new Vector3(0, 5, 0);
                Tweener tweener = body.transform.DOLocalMove((Vector3)DataManagerShortcuts.GetSavedLocalPositon(body), 0.75f).SetEase(Ease.OutBounce);
                if (temp == 0)
                {
                    tweener.onComplete += ()=> {
                        if (callback != null)
                        {
                            callback();
                        }
                    };
                }
                
                // The tail is the first segment revealed, so the drop-in sound plays once at the
                // start.
                if (temp == m_MonsterBodysList.Count - 1)
                {
                    Common.PlaySoundEffect("P006:p006_trashin");
                }
            });
        }
    }

    /// <summary>
    /// Moves one segment by one cell and then calls itself again after that step's tween, until the
    /// segment's NextIndex equals its Index. The head picks its NextIndex by free wander or from
    /// the path list. Each follower targets the cell its predecessor is leaving, so the body trails
    /// one cell behind. Index is only updated when a step completes, which is what lets followers
    /// read the cell being vacated.
    /// </summary>
    private void MoveMonsterBody(int number, List<int> pathIndexList = null, TweenCallback callback = null)
    {
        GameObject body = m_MonsterBodysList[number];
        int currentIndex = (int)DataManagerShortcuts.GetUserData(body, "Index");

        if (number == 0)
        {
            if (pathIndexList == null)
            {
                if (!m_StopMoveMonster)
                {
                    // Neighbours are checked in left, up, right, down order, and -1 marks a side
                    // with no cell.
                    int[] nextIndexs = new int[] { -1, -1, -1, -1 };
                    nextIndexs[0] = m_OriginalFill.GetLeftGridInfoIndex(currentIndex);
                    nextIndexs[1] = m_OriginalFill.GetUpGridInfoIndex(currentIndex);
                    nextIndexs[2] = m_OriginalFill.GetRightGridInfoIndex(currentIndex);
                    nextIndexs[3] = m_OriginalFill.GetDownGridInfoIndex(currentIndex);
                    List<int> validIndexs = new List<int>();
                    foreach (int nextIndex in nextIndexs)
                    {
                        // Drops the cell held by the segment directly behind the head, so the head
                        // never turns back into its own neck.
                        if (nextIndex != -1 && number + 1 < m_MonsterBodysList.Count)
                        {
                            GameObject nextBody = m_MonsterBodysList[number + 1];
                            int nextBodyIndex = (int)DataManagerShortcuts.GetUserData(nextBody, "Index");

                            if (nextIndex != nextBodyIndex)
                            {
                                validIndexs.Add(nextIndex);
                            }
                        }
                    }

                    // Prefers neighbours not occupied by any segment. For example, with the head
                    // at 7 and neighbours 6, 2, 8 and 12, segment 1 on 8 and segment 2 on 12, the
                    // free choices are 6 and 2. If every valid neighbour is occupied, the head
                    // picks among them anyway.
                    List<int> lastIndexList = new List<int>();
                    foreach (int validIndex in validIndexs)
                    {
                        bool isRepeat = false;
                        foreach (GameObject parentBody in m_MonsterBodysList)
                        {
                            if ((int)DataManagerShortcuts.GetUserData(parentBody, "Index") == validIndex)
                            {
                                isRepeat = true;
                                break;
                            }
                        }
                        if (!isRepeat)
                        {
                            lastIndexList.Add(validIndex);
                        }
                    }

                    int selectedIndex;
                    if (lastIndexList.Count == 0)
                    {
                        selectedIndex = JalroTec.GetRandomListFromList<int>(validIndexs, 1)[0];
                    }
                    else
                    {
                        selectedIndex = JalroTec.GetRandomListFromList<int>(lastIndexList, 1)[0];
                    }

                    // Read below to start the head's tween and read by segment 1 to follow on its
                    // next step.
                    DataManagerShortcuts.SaveUserData(body, "NextIndex", selectedIndex);
                }
            }
            else
            {
                // Path mode keeps its position in the page-level key "CurrentIndexInPathList" and
                // walks it downward. On the first step the target is the last entry, or the
                // second-to-last if the head already stands there. For example, with path
                // [3,4,9,14] and the head on 14, the head goes to 9, then 4, then 3.
                int nextNumber = -1;
                if (!DataManagerShortcuts.ContainsUserData(gameObject, "CurrentIndexInPathList"))
                {
                    if (pathIndexList.Count > 0)
                    {
                        nextNumber = pathIndexList[pathIndexList.Count - 1];
                        if (currentIndex == nextNumber)
                        {
                            nextNumber = pathIndexList[pathIndexList.Count - 2];
                            DataManagerShortcuts.SaveUserData(gameObject, "CurrentIndexInPathList", pathIndexList.Count - 2);
                        }
                        else
                        {
                            DataManagerShortcuts.SaveUserData(gameObject, "CurrentIndexInPathList", pathIndexList.Count - 1);
                        }
                    }
                }
                else
                {
                    // Once position 0 is reached, the key is removed so the next path starts
                    // fresh, and the callback runs 0.5 s later. NextIndex is left unchanged, which
                    // ends the head's recursion.
                    int currentIndexInPathList = (int)DataManagerShortcuts.GetUserData(gameObject, "CurrentIndexInPathList");

                    if (currentIndexInPathList > 0)
                    {
                        nextNumber = pathIndexList[currentIndexInPathList - 1];
                        DataManagerShortcuts.SaveUserData(gameObject, "CurrentIndexInPathList", currentIndexInPathList - 1);
                    }
                    else
                    {
                        DataManagerShortcuts.RemoveUserData(gameObject, "CurrentIndexInPathList");

                        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() => {
                            if (callback != null)
                            {
                                callback();
                            }
                        });
                    }
                }

                if (nextNumber != -1)
                {
                    DataManagerShortcuts.SaveUserData(body, "NextIndex", nextNumber);
                }
            }
        }
        else
        {
            // A follower only retargets while its predecessor is about to leave a cell. If the
            // predecessor is at rest, the follower keeps its NextIndex and stops once it has
            // arrived.
            int parentIndex = (int)DataManagerShortcuts.GetUserData(m_MonsterBodysList[number - 1], "Index");
            int parentNextIndex = (int)DataManagerShortcuts.GetUserData(m_MonsterBodysList[number - 1], "NextIndex");
            if (parentIndex != parentNextIndex)
            {
                DataManagerShortcuts.SaveUserData(body, "NextIndex", parentIndex);
            }
        }

        // Each step is a 0.6 s linear move tagged "MoveMonsterBody", which other methods poll to
        // know whether the chain is still moving. The recursive call is deferred through a
        // zero-length sequence instead of being made directly inside onComplete.
        int nextIndexFinal = (int)DataManagerShortcuts.GetUserData(body, "NextIndex");
        if (nextIndexFinal != currentIndex)
        {
            Vector3 positionFinal = ((GameObject)m_OriginalFill.gridInfos[nextIndexFinal].userData).transform.position;
            Tweener tweener = body.transform.DOMove(positionFinal, 0.6f);
            tweener.onComplete = () => {
                DataManagerShortcuts.SaveUserData(body, "Index", nextIndexFinal);

                DOTween.Sequence().AppendInterval(0.0f).AppendCallback(()=> {
                    MoveMonsterBody(number, pathIndexList, callback);
                });
            };

            tweener.SetEase(Ease.Linear);
            tweener.SetId("MoveMonsterBody");

            // Facing is updated when a step starts, so body rotation and the head's sprite swap
            // run during the move.
            UpdataMonsterBodyDirection(number);
        }
    }

    /// <summary>
    /// Ignored while any step is still running. Otherwise segments are started head first, one per
    /// loop of an endless zero-interval sequence, so each follower starts after its predecessor has
    /// chosen a target. That sequence kills itself once every segment has started, and touch stays
    /// off until the next CreateMonsterFillObject.
    /// </summary>
    private void MoveAllMonsterBody(List<int> pathIndexList = null, TweenCallback callback = null)
    {
        if (!DOTween.IsTweening("MoveMonsterBody"))
        {
            m_StopMoveMonster = false;

            int count = 0;
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(0.0f).AppendCallback(() => {
                if (count < m_MonsterBodysList.Count)
                {
                    MoveMonsterBody(count, pathIndexList, callback);
                    ++count;

                    if (count == m_MonsterBodysList.Count)
                    {
                        DOTween.Kill("MoveMonster");
                    }
                }
            });

            sequence.SetId("MoveMonster");
            sequence.SetLoops(-1);

            m_TouchEnabled = false;
        }
    }

    /// <summary>
    /// Sets the stop flag and polls every update until no "MoveMonsterBody" tween remains, then
    /// runs the callback once and kills the poller. If nothing is moving when called, no poller is
    /// created and the callback does not run. The id guard prevents a second concurrent poller.
    /// </summary>
    private void StopMoveAllMonsterBody(TweenCallback callback = null)
    {
        if (!DOTween.IsTweening("StopMoveAllMonsterBody"))
        {
            if (DOTween.IsTweening("MoveMonsterBody"))
            {
                m_StopMoveMonster = true;
                Sequence sequence = DOTween.Sequence();
                sequence.SetLoops(-1);
                sequence.onUpdate = ()=> {
                    if (!DOTween.IsTweening("MoveMonsterBody"))
                    {
                        if (callback != null)
                        {
                            callback();
                        }
                        DOTween.Kill("StopMoveAllMonsterBody");
                    }
                };

                sequence.SetId("StopMoveAllMonsterBody");
            }
        }
    }

    // 转换方向为1左,2上,3右,4下
    private int GetMonsterBodyNextDirection(int number)
    {
        GameObject body = m_MonsterBodysList[number];
        int currentIndex = (int)DataManagerShortcuts.GetUserData(body, "Index");
        int nextIndex = (int)DataManagerShortcuts.GetUserData(body, "NextIndex");
        if (m_OriginalFill.GetLeftGridInfoIndex(currentIndex) == nextIndex)
        {
            return 1;
        }
        else if (m_OriginalFill.GetUpGridInfoIndex(currentIndex) == nextIndex)
        {
            return 2;
        }
        else if (m_OriginalFill.GetRightGridInfoIndex(currentIndex) == nextIndex)
        {
            return 3;
        }
        else if (m_OriginalFill.GetDownGridInfoIndex(currentIndex) == nextIndex)
        {
            return 4;
        }

        return -1;
    }

    /// <summary>
    /// Z rotation in degrees for each direction code, with right as 0. Unknown codes also map to 0.
    /// </summary>
    private float GetAngleByDirection(int direction)
    {
        if (direction == 1)
        {
            return 180;
        }
        else if (direction == 2)
        {
            return 90;
        }
        else if (direction == 3)
        {
            return 0;
        }
        else if (direction == 4)
        {
            return -90;
        }

        return 0;
    }

    /// <summary>
    /// The head swaps its sprite instantly. Other segments rotate the whole transform by the angle
    /// difference over 0.3 s, then reset to zero rotation and swap to the matching sprite. For
    /// example, going from right (0°) to up (90°) rotates +90° and then shows the up sprite.
    /// Segments with no stored direction are treated as facing right.
    /// </summary>
    private void UpdataMonsterBodyDirection(int number)
    {
        GameObject body = m_MonsterBodysList[number];
        if (number == 0)
        {
           SwitchMonsterBody(body, GetMonsterBodyNextDirection(number));
        }
        else
        {
            int currentDirection = 3;
            if (DataManagerShortcuts.ContainsUserData(body, "CurrentDirection"))
            {
                currentDirection = (int)DataManagerShortcuts.GetUserData(body, "CurrentDirection");
            }

            Vector3 currentAngle = new Vector3(0, 0, GetAngleByDirection(currentDirection));
            Vector3 nextAngle = new Vector3(0, 0, GetAngleByDirection(GetMonsterBodyNextDirection(number)));
            if (currentAngle != nextAngle)
            {
                Tweener tweener = body.transform.DOBlendableRotateBy(nextAngle - currentAngle, 0.3f);
                tweener.onComplete = ()=> {
                    body.transform.eulerAngles = Vector3.zero;
                    SwitchMonsterBody(body, GetMonsterBodyNextDirection(number));
                };
            }
        }
    }

    /// <summary>
    /// Under both "node" and "shadownode", only one child is left active. Horizontal moves use the
    /// first child whose name contains "3", with positive x scale for left and mirrored negative x
    /// scale for right. Up uses "2" and down uses "1". Direction -1 changes no sprite but is still
    /// stored.
    /// </summary>
    private void SwitchMonsterBody(GameObject body, int direction)
    {
        Transform nodeTransform = body.transform.Find("node");
        if (direction == 1)
        {
            // 左
            var children = JalroTec.GetChildrenByNameContains(nodeTransform, "3");
            var allChildren = JalroTec.GetChildren(nodeTransform);
            foreach(Transform child in allChildren)
            {
                if (child != children[0])
                {
                    child.gameObject.SetActive(false);
                }
            }

            children[0].gameObject.SetActive(true);
            children[0].localScale = new Vector3(Mathf.Abs(children[0].localScale.x), children[0].localScale.y, children[0].localScale.z);
        }
        else if (direction == 2)
        {
            // 上
            var children = JalroTec.GetChildrenByNameContains(nodeTransform, "2");
            var allChildren = JalroTec.GetChildren(nodeTransform);
            foreach (Transform child in allChildren)
            {
                if (child != children[0])
                {
                    child.gameObject.SetActive(false);
                }
            }

            children[0].gameObject.SetActive(true);
        }
        else if (direction == 3)
        {
            // 右
            var children = JalroTec.GetChildrenByNameContains(nodeTransform, "3");
            var allChildren = JalroTec.GetChildren(nodeTransform);
            foreach (Transform child in allChildren)
            {
                if (child != children[0])
                {
                    child.gameObject.SetActive(false);
                }
            }

            children[0].gameObject.SetActive(true);
            children[0].localScale = new Vector3(Mathf.Abs(children[0].localScale.x) * -1, children[0].localScale.y, children[0].localScale.z);
        }
        else if (direction == 4)
        {
            // 下
            var children = JalroTec.GetChildrenByNameContains(nodeTransform, "1");
            var allChildren = JalroTec.GetChildren(nodeTransform);
            foreach (Transform child in allChildren)
            {
                if (child != children[0])
                {
                    child.gameObject.SetActive(false);
                }
            }

            children[0].gameObject.SetActive(true);
        }

        // Stored so a later UpdataMonsterBodyDirection knows the angle the body is drawn at.
        DataManagerShortcuts.SaveUserData(body, "CurrentDirection", direction);

        Transform shadowTransform = body.transform.Find("shadownode");
        if (direction == 1)
        {
            // 左
            var children = JalroTec.GetChildrenByNameContains(shadowTransform, "3");
            var allChildren = JalroTec.GetChildren(shadowTransform);
            foreach (Transform child in allChildren)
            {
                if (child != children[0])
                {
                    child.gameObject.SetActive(false);
                }
            }

            children[0].gameObject.SetActive(true);
            children[0].localScale = new Vector3(Mathf.Abs(children[0].localScale.x), children[0].localScale.y, children[0].localScale.z);
        }
        else if (direction == 2)
        {
            // 上
            var children = JalroTec.GetChildrenByNameContains(shadowTransform, "2");
            var allChildren = JalroTec.GetChildren(shadowTransform);
            foreach (Transform child in allChildren)
            {
                if (child != children[0])
                {
                    child.gameObject.SetActive(false);
                }
            }

            children[0].gameObject.SetActive(true);
        }
        else if (direction == 3)
        {
            // 右
            var children = JalroTec.GetChildrenByNameContains(shadowTransform, "3");
            var allChildren = JalroTec.GetChildren(shadowTransform);
            foreach (Transform child in allChildren)
            {
                if (child != children[0])
                {
                    child.gameObject.SetActive(false);
                }
            }

            children[0].gameObject.SetActive(true);
            children[0].localScale = new Vector3(Mathf.Abs(children[0].localScale.x) * -1, children[0].localScale.y, children[0].localScale.z);
        }
        else if (direction == 4)
        {
            // 下
            var children = JalroTec.GetChildrenByNameContains(shadowTransform, "1");
            var allChildren = JalroTec.GetChildren(shadowTransform);
            foreach (Transform child in allChildren)
            {
                if (child != children[0])
                {
                    child.gameObject.SetActive(false);
                }
            }

            children[0].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starts an endless bob on each segment's "node" child, one segment every 0.25 s, giving a
    /// ripple along the body. Each cycle moves +0.1, -0.2 and +0.1 in y over 1 s, a net offset of
    /// zero. The outer launcher kills itself once the last segment has started.
    /// </summary>
    private void ShakeAllMonsterBody()
    {
        if (!DOTween.IsTweening("Shake"))
        {
            int count = 0;

            float movetime = 1.0f;
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(movetime / 4.0f).AppendCallback(() => {
                if (count < m_MonsterBodysList.Count)
                {
                    Transform bodyTransform = m_MonsterBodysList[count].transform.Find("node");
                    Sequence tempSuqence = DOTween.Sequence();
                    tempSuqence.Append(bodyTransform.DOBlendableLocalMoveBy(new Vector3(0, 0.1f, 0), movetime / 4.0f))
                        .Append(bodyTransform.DOBlendableLocalMoveBy(new Vector3(0, -0.2f, 0), movetime / 2.0f))
                        .Append(bodyTransform.DOBlendableLocalMoveBy(new Vector3(0, 0.1f, 0), movetime / 4.0f));

                    tempSuqence.SetEase(Ease.Linear);
                    tempSuqence.SetLoops(-1);
                    tempSuqence.SetId("Shake");

                    ++count;

                    if (count == m_MonsterBodysList.Count)
                    {
                        DOTween.Kill("ShakeMonster");
                    }
                }
            });

            sequence.SetId("ShakeMonster");
            sequence.SetLoops(-1);
        }
    }

    /// <summary>
    /// Killing the bob mid-cycle would leave an offset, so each "node" is reset to the local
    /// origin.
    /// </summary>
    private void StopShakeAllMonsterBody()
    {
        DOTween.Kill("Shake");

        foreach(GameObject body in m_MonsterBodysList)
        {
            int index = (int)DataManagerShortcuts.GetUserData(body, "Index");
            body.transform.Find("node").transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Builds the round's Fill: 15 cells in which each segment's current cell holds that segment,
    /// the head marked ACTIVE and the rest NOT_FILLED. Cells with no segment keep null userData,
    /// which OnTouchMoved skips. It is stored on junkNode, the segments' parent, so the touch
    /// handlers find it through go.transform.parent.
    /// </summary>
    private void CreateMonsterFillObject()
    {
        GameObject houseObj = GameObject.Find("mainHouse");
        Transform junkNode = houseObj.transform.Find("junkNode");

        Fill fillObj = Fill.Create(5);
        for (int i = 0; i < 15; ++i)
        {
            Fill.GridInfo gridInfo = new Fill.GridInfo();
            gridInfo.GridStatus = Fill.GridStatus.BLANK;

            fillObj.AddOneGridInfo(gridInfo);
        }

        for (int i = 0; i < m_MonsterBodysList.Count; ++i)
        {
            GameObject body = m_MonsterBodysList[i];
            int index = (int)DataManagerShortcuts.GetUserData(body, "Index");

            Fill.GridInfo gridInfo = fillObj.gridInfos[index];
            if (i == 0)
            {
                gridInfo.GridStatus = Fill.GridStatus.ACTIVE;
            }
            else
            {
                gridInfo.GridStatus = Fill.GridStatus.NOT_FILLED;
            }

            gridInfo.userData = body;
        }

        fillObj.RefreshFilledGridIndexList();

        DataManagerShortcuts.SaveUserData(junkNode, "FillObject", fillObj);
        m_TouchEnabled = true;
    }

    /// <summary>
    /// Appends a bridge of cells to a copy of the configured path, linking the path's last cell
    /// back to the head's current cell. Because the head walks the list from the end, it first
    /// crosses the bridge and then follows the path. The bridge runs along the end row toward the
    /// head's column, then along the head's column, leaving out both endpoints. For example, with
    /// rowWidth 5, the head on 12 and a path ending at 0, it appends 1, 2 and 7, so the head moves
    /// 12, 7, 2, 1, 0.
    /// </summary>
    private List<int> CalculateRunPathIndexList(List<int> targetPathIndexList)
    {
        List<int> pathIndexs = new List<int>(targetPathIndexList);

        if (targetPathIndexList.Count > 0)
        {
            int firstIndex = (int)DataManagerShortcuts.GetUserData(m_MonsterBodysList[0], "Index");
            int firstColumn = m_OriginalFill.gridInfos[firstIndex].columnIndex;
            int firstRow = m_OriginalFill.gridInfos[firstIndex].rowIndex;

            int lastPath = targetPathIndexList[targetPathIndexList.Count - 1];
            int endColumn = m_OriginalFill.gridInfos[lastPath].columnIndex;
            int endRow = m_OriginalFill.gridInfos[lastPath].rowIndex;

            int deltaColumn = firstColumn - endColumn;
            for (int i = 1; i <= Mathf.Abs(deltaColumn); ++i)
            {
                int addIndex = lastPath + (int)Mathf.Sign(deltaColumn) * i;
                if (addIndex != firstIndex)
                {
                    pathIndexs.Add(addIndex);
                }
            }

            // Vertical cells are added from next to the corner down to next to the head, so the
            // list ends with the head's neighbour. The corner itself was already added by the
            // horizontal loop.
            int deltaRow = endRow - firstRow;
            for (int i = Mathf.Abs(deltaRow) - 1; i >= 1; --i)
            {
                int addIndex = firstIndex + (int)Mathf.Sign(deltaRow) * i * m_OriginalFill.rowWidth;
                if (addIndex != lastPath)
                {
                    pathIndexs.Add(addIndex);
                }
            }
        }

        return pathIndexs;
    }

    /// <summary>
    /// A touch is cut short if tracing is off or the game is locked. Otherwise the touched segment
    /// is offered to FillGrid and BackFlowGrid, and the touch is also cut short if Fill does not
    /// report that segment as active. Trail lines are rebuilt whenever their count is not one less
    /// than the filled count; for example, 4 filled segments need 3 lines.
    /// </summary>
    private void OnTouchBegan(GameObject go, TouchEventData data)
    {
        if (!m_TouchEnabled)
        {
            data.trigger.BreakMovedAndEnded();
            return;
        }

        // 判断游戏是否开始
        if (GameIsLock())
        {
            data.trigger.BreakMovedAndEnded();
            return;
        }

        Fill fillObj = (Fill)DataManagerShortcuts.GetUserData(go.transform.parent, "FillObject");

        fillObj.FillGrid(go, OnGridFilled);

        fillObj.BackFlowGrid(go, OnGridBackFlowed);

        if (!fillObj.IsActive(go))
        {
            data.trigger.BreakMovedAndEnded();
        }

        List<Transform> lines = JalroTec.GetChildrenByNameRecursively(go.transform.parent, "line");
        if (fillObj.filledGridUserDataList.Count != lines.Count + 1)
        {
            foreach (Transform line in lines)
            {
                Destroy(line.gameObject);
            }

            for (int i = 0; i < fillObj.filledGridUserDataList.Count - 1; ++i)
            {
                AddLine(go.transform.parent.gameObject, ((GameObject)fillObj.filledGridUserDataList[i]).transform.position, ((GameObject)fillObj.filledGridUserDataList[i + 1]).transform.position);
            }
        }

        // A finished trace hides the hint, stops further touch events and starts the candy attack.
        if (fillObj.IsFinished())
        {
            Debug.Log("Finished");
            HideFingerHint();
            data.trigger.BreakMovedAndEnded();
            DrawFinishFunc();
        }
    }

    /// <summary>
    /// Hit-tests the drag point against every segment's BoxCollider2D and applies the same fill,
    /// back-flow and line rebuild as OnTouchBegan to each hit. It returns as soon as the trace
    /// finishes, so DrawFinishFunc runs only once per drag.
    /// </summary>
    private void OnTouchMoved(GameObject go, TouchEventData data)
    {
        if (!m_TouchEnabled)
        {
            data.trigger.BreakMovedAndEnded();
            return;
        }

        Fill fillObj = (Fill)DataManagerShortcuts.GetUserData(go.transform.parent, "FillObject");

        foreach(var gridInfo in fillObj.gridInfos)
        {
            if (gridInfo.userData != null)
            {
                GameObject colliderObj = (GameObject)gridInfo.userData;
                if (colliderObj.GetComponent<BoxCollider2D>().OverlapPoint(data.worldPosition))
                {
                    fillObj.FillGrid(colliderObj, OnGridFilled);

                    fillObj.BackFlowGrid(colliderObj, OnGridBackFlowed);

                    List<Transform> lines = JalroTec.GetChildrenByNameRecursively(go.transform.parent, "line");
                    if (fillObj.filledGridUserDataList.Count != lines.Count + 1)
                    {
                        foreach (Transform line in lines)
                        {
                            Destroy(line.gameObject);
                        }

                        for (int i = 0; i < fillObj.filledGridUserDataList.Count - 1; ++i)
                        {
                            AddLine(go.transform.parent.gameObject, ((GameObject)fillObj.filledGridUserDataList[i]).transform.position, ((GameObject)fillObj.filledGridUserDataList[i + 1]).transform.position);
                        }
                    }

                    if (fillObj.IsFinished())
                    {
                        Debug.Log("Finished");
                        HideFingerHint();
                        data.trigger.BreakMovedAndEnded();
                        DrawFinishFunc();
                        return;
                    }
                }
            }
        }
    }

    private void OnTouchEnded(GameObject go, TouchEventData data)
    {

    }

    /// <summary>
    /// The segment's cell index in the round Fill is the same index as in m_OriginalFill, which
    /// gives the background cell to switch to the highlighted "box2" sprite. The segment's own line
    /// particle is started as well.
    /// </summary>
    private void OnGridFilled(Fill fill, object active, object lastActive)
    {
        GameObject activeObj = (GameObject)active;

        int index = fill.GetGridInfoIndex(active);
        GameObject pathGrid = (GameObject)m_OriginalFill.gridInfos[index].userData;
        pathGrid.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/P005Clean1/Sprite/box2");

        Transform lineTransform = activeObj.transform.Find("p005_line");
        ParticleSystem linePaticle = lineTransform.GetComponent<ParticleSystem>();
        linePaticle.Play();

        Common.PlaySoundEffect("P006:p006_link");
    }

    /// <summary>
    /// The still-active segment's cell stays highlighted. Every segment in the list has its
    /// background cell reset to "box" and its line particle stopped.
    /// </summary>
    private void OnGridBackFlowed(Fill fill, object active, List<object> list)
    {
        GameObject activeObj = (GameObject)active;
        int index = fill.GetGridInfoIndex(active);
        GameObject pathGrid = (GameObject)m_OriginalFill.gridInfos[index].userData;
        pathGrid.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/P005Clean1/Sprite/box2");

        foreach(var nextActive in list)
        {
            GameObject nextActiveObj = (GameObject)nextActive;
            int nextIndex = fill.GetGridInfoIndex(nextActive);
            GameObject nextPathGrid = (GameObject)m_OriginalFill.gridInfos[nextIndex].userData;
            nextPathGrid.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/P005Clean1/Sprite/box");
        }

        foreach(var nextActive in list)
        {
            GameObject nextActiveObj = (GameObject)nextActive;
            Transform lineTransform = nextActiveObj.transform.Find("p005_line");
            ParticleSystem linePaticle = lineTransform.GetComponent<ParticleSystem>();
            linePaticle.Stop();
        }
    }

    /// <summary>
    /// Stops the round timers and touch, then after 0.5 s clears the lines and sends the candy to
    /// the head and along the trace. The health bar drops while the candy flies back. After the
    /// return plus 0.5 s, either the boss dies if hits have run out or a new round starts.
    /// </summary>
    private void DrawFinishFunc()
    {
        StopBossBehaviour();

        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() => {
            ClearCurrentHouseAllLines();

            CandyFlyToBossHead(() => {
                CandyFlyAlongPath(() => {
                    CandyFlyToOriginalPosition(() => {
                        DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() => {
                            if (CheckGameIsFinished())
                            {
                                BossDie(() => {
                                    CandyFlyToCenterAndHappy(() => {
                                        GameFinishFunc();
                                    });
                                });

                                UIBarOut();

                                ClearAllGrids();
                            }
                            else
                            {
                                BossBehaviour();
                            }
                        });
                    });
                    UIBarReduce();
                });

                Common.PlaySoundEffect("Snake:hit");
            });

            Common.StopSoundEffect("Candy:p006_vo03");
            Common.PlaySoundEffect("Candy:p006_vo04");
        });


        CandyUtils.ShowParticles("Particles/p005_correctsmall", GameObject.Find("Art"), 0.0f, true);

        // m_HitCount has not been decremented yet at this point, so a value of 1 means this is the
        // finishing hit and a photo is always taken then. Otherwise RandomProbability(20, 100)
        // decides.
        if (CheckCanTakePhoto())
        {
            bool isTakePhoto = JalroTec.RandomProbability(20, 100);
            if (m_HitCount == 1)
            {
                isTakePhoto = true;
            }

            if (isTakePhoto)
            {
                DOTween.Sequence().AppendInterval(0.4f).AppendCallback(() => {
                    TakePhotoInGame();
                });
            }
        }
    }

    /// <summary>
    /// Places one line sprite between two world points, in the parent's local space. X scale ends
    /// up 1, and y scale is length * 100 / texture height; for example, a 1-unit gap with a
    /// 50-pixel-tall texture gives a y scale of 2. Rotation is the angle from +x minus 90°, signed
    /// by y: a rightward gap gives -90° and a vertical gap 0°.
    /// </summary>
    private void AddLine(GameObject targetParent, Vector3 worldPosition1, Vector3 worldPosition2)
    {
        GameObject lineObj = Instantiate(Resources.Load<GameObject>("UI/P005Clean1/Prefabs/line"), targetParent.transform, false);
        lineObj.name = "line";
        Transform lineTransform = lineObj.transform;

        SpriteRenderer lineSprite = lineTransform.GetComponent<SpriteRenderer>();

        Vector3 scaleTemp = new Vector3(1.0f / lineSprite.sprite.texture.width, 1.0f / lineSprite.sprite.texture.height, 1.0f);

        Vector3 localPosition1 = targetParent.transform.InverseTransformPoint(worldPosition1);
        Vector3 localPosition2 = targetParent.transform.InverseTransformPoint(worldPosition2);
        lineTransform.localPosition = (localPosition1 + localPosition2) / 2;
        Vector3 temp = localPosition2 - localPosition1;
        float length = temp.magnitude;
        lineTransform.localScale = new Vector3(scaleTemp.x * lineSprite.sprite.texture.width, scaleTemp.y * length * 100, 1);

        float tempRadian = Vector3.Angle(Vector3.right, temp) - 90;
        float radian = tempRadian * Mathf.Sign(temp.y);
        lineTransform.eulerAngles = new Vector3(0, 0, radian);
    }

    /// <summary>
    /// Destroys the "line" objects found under junkNode and stops every segment's line particle, so
    /// no trail from the previous trace stays visible.
    /// </summary>
    private void ClearCurrentHouseAllLines()
    {
        GameObject houseObj = GameObject.Find("mainHouse");
        Transform junkNode = houseObj.transform.Find("junkNode");
        List<Transform> lines = JalroTec.GetChildrenByName(junkNode, "line");
        foreach (Transform line in lines)
        {
            Destroy(line.gameObject);
        }

        List<GameObject> bodys = m_MonsterBodysList;
        foreach(GameObject body in bodys)
        {
            Transform lineTransform = body.transform.Find("p005_line");
            ParticleSystem linePaticle = lineTransform.GetComponent<ParticleSystem>();
            linePaticle.Stop();
        }
    }

    /// <summary>
    /// Resets every background cell to the unhighlighted "box" sprite.
    /// </summary>
    private void ClearAllGridsColor()
    {
        List<Fill.GridInfo> grids = m_OriginalFill.gridInfos;
        foreach(Fill.GridInfo grid in grids)
        {
            GameObject pathGrid = (GameObject)grid.userData;
            pathGrid.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/P005Clean1/Sprite/box");
        }
    }

    /// <summary>
    /// One round: reset visuals, wander with shaking for one second, then wait until every step has
    /// finished. Next, a random configured path plus bridge is walked, and when the head reaches
    /// path[0] a new Fill is built and tracing is enabled. A 10 s timer swings the body and starts
    /// another round unless a finished trace kills it first through StopBossBehaviour.
    /// </summary>
    private void BossBehaviour()
    {
        HideFingerHint();

        ClearAllGridsColor();

        ClearCurrentHouseAllLines();

        MoveAllMonsterBody();

        ShakeAllMonsterBody();

        Sequence sequence = DOTween.Sequence().AppendInterval(UnityEngine.Random.Range(1.0f, 1.0f)).AppendCallback(()=> {
            StopMoveAllMonsterBody(()=> {
                // Random.Range with int arguments excludes the upper bound, so this picks
                // 0..Count-1; m_PathConfig must not be empty.
                int ranNum = UnityEngine.Random.Range(0, m_PathConfig.Count);
                Debug.Log("PathConfig:" + ranNum);
                MoveAllMonsterBody(CalculateRunPathIndexList(m_PathConfig[ranNum].path), ()=> {
                    StopShakeAllMonsterBody();

                    DOTween.Sequence().AppendInterval(10.0f).AppendCallback(()=> {
                        BossSwing(()=> {
                            BossBehaviour();
                        });
                    }).SetId("BossBehaviour");

                    CreateMonsterFillObject();

                    GameObject houseObj = GameObject.Find("mainHouse");
                    Transform junkNode = houseObj.transform.Find("junkNode");
                    // ShowFingerHint reads this key, so it must be saved before the hint is shown.
                    DataManagerShortcuts.SaveUserData(junkNode, "ConfigNumber", ranNum);

                    ShowFingerHint(2.0f);

                    GameObject tempHouseObj = GameObject.Find("mainHouse");
                    Transform tempJunkNode = tempHouseObj.transform.Find("junkNode");
                    Fill fillObj = (Fill)DataManagerShortcuts.GetUserData(tempJunkNode, "FillObject");
                    GameObject firstTarget = m_MonsterBodysList[0];
                    int index = (int)DataManagerShortcuts.GetUserData(firstTarget, "Index");
                    GameObject firstPathGrid = (GameObject)m_OriginalFill.gridInfos[index].userData;
                    // Highlights the head's cell to show where tracing starts.
                    firstPathGrid.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/P005Clean1/Sprite/box2");

                    Common.PlaySoundEffect("Candy:p006_vo03");
                });
            });
        });

        sequence.SetId("BossBehaviour");
    }

    /// <summary>
    /// Kills the round loop and any pending swing so no new round starts during the candy attack,
    /// and disables touch.
    /// </summary>
    private void StopBossBehaviour()
    {
        DOTween.Kill("BossBehaviour");
        DOTween.Kill("BossSwing");
        m_TouchEnabled = false;
    }

    /// <summary>
    /// Saves the candy's position for CandyFlyToOriginalPosition, then flies at 10 units/s to the
    /// first traced segment; a 5-unit gap takes 0.5 s.
    /// </summary>
    private void CandyFlyToBossHead(TweenCallback callback = null)
    {

        GameObject houseObj = GameObject.Find("mainHouse");
        Transform junkNode = houseObj.transform.Find("junkNode");
        Fill fillObj = (Fill)DataManagerShortcuts.GetUserData(junkNode, "FillObject");
        GameObject firstTarget = (GameObject)fillObj.filledGridUserDataList[0];

        DataManagerShortcuts.SaveCurrentPosition(m_CandyPosition);

        float speed = 10.0f;
        float totalTime = (firstTarget.transform.position - m_CandyPosition.transform.position).magnitude / speed;
        Tweener tweener = m_CandyPosition.transform.DOMove(firstTarget.transform.position, totalTime).SetEase(Ease.Linear);
        tweener.onComplete += () => {
            if (callback != null)
            {
                callback();
            }
        };

        Transform candyTransform = m_CandyPosition.transform.Find("candy");
        SkeletonAnimation sk = candyTransform.GetComponent<SkeletonAnimation>();
        sk.state.SetAnimation(0, "aniSpeedUp", true);
    }

    /// <summary>
    /// The candy is already on the first segment, so that one is hit at once. Each later traced
    /// segment gets a linear move timed at distance / 10 followed by a hit. Target is declared
    /// inside the loop, so each callback hits its own segment.
    /// </summary>
    private void CandyFlyAlongPath(TweenCallback callback = null)
    {
        GameObject houseObj = GameObject.Find("mainHouse");
        Transform junkNode = houseObj.transform.Find("junkNode");
        Fill fillObj = (Fill)DataManagerShortcuts.GetUserData(junkNode, "FillObject");

        float speed = 10.0f;
        Sequence sequence = DOTween.Sequence();

        List<object> gridList = fillObj.filledGridUserDataList;

        // First
        HitBossBody((GameObject)gridList[0]);

        for (int i = 1; i < gridList.Count; ++i)
        {
            GameObject target = (GameObject)gridList[i];

            Vector3 deltaPosition = target.transform.position - ((GameObject)gridList[i - 1]).transform.position;
            float totalTime = deltaPosition.magnitude / speed;
            Tweener candyTween = m_CandyPosition.transform.DOMove(target.transform.position, totalTime).SetEase(Ease.Linear);
            sequence.Append(candyTween);

            sequence.AppendCallback(()=> {
                HitBossBody(target);
            });
        }


        // Last
        sequence.AppendCallback(()=> {
            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// Returns at 5 units/s to the position saved in CandyFlyToBossHead, then switches to idle and
    /// turns to face the head.
    /// </summary>
    private void CandyFlyToOriginalPosition(TweenCallback callback = null)
    {
        Vector3 savedPosition = (Vector3)DataManagerShortcuts.GetSavedPositon(m_CandyPosition);
        float speed = 5.0f;
        float totalTime = (savedPosition - m_CandyPosition.transform.position).magnitude / speed;
        Tweener tweener = m_CandyPosition.transform.DOMove(savedPosition, totalTime).SetEase(Ease.Linear);
        tweener.onComplete += () => {
            if (callback != null)
            {
                callback();
            }

            Transform candyTransform = m_CandyPosition.transform.Find("candy");
            SkeletonAnimation sk = candyTransform.GetComponent<SkeletonAnimation>();
            sk.state.SetAnimation(0, "aniIdle", true);

            StartCoroutine(CandyFaceToBoss());
        };
    }

    /// <summary>
    /// Waits one frame so the facing is set after the next Update, which would otherwise leave the
    /// candy facing its last direction of travel.
    /// </summary>
    private IEnumerator CandyFaceToBoss()
    {
        yield return null;

        Vector3 vec = m_MonsterBodysList[0].transform.position - m_CandyPosition.transform.position;
        if (!vec.Equals(Vector3.zero))
        {
            Transform candyTransform = m_CandyPosition.transform.Find("candy");

            if (vec.x < 0)
            {
                candyTransform.localScale = new Vector3(Mathf.Abs(candyTransform.localScale.x) * -1f, candyTransform.localScale.y, candyTransform.localScale.z);
            }
            else if (vec.x > 0)
            {
                candyTransform.localScale = new Vector3(Mathf.Abs(candyTransform.localScale.x), candyTransform.localScale.y, candyTransform.localScale.z);
            }
        }
    }

    /// <summary>
    /// Flies at 5 units/s to the "Art" object's position, plays the happy animation once with idle
    /// queued behind it, and calls back after a fixed 1.2833333 s.
    /// </summary>
    private void CandyFlyToCenterAndHappy(TweenCallback callback = null)
    {
        GameObject artObj = GameObject.Find("Art");
        Transform candyTransform = m_CandyPosition.transform.Find("candy");
        SkeletonAnimation sk = candyTransform.GetComponent<SkeletonAnimation>();
        sk.state.SetAnimation(0, "aniSpeedUp", true);

        float speed = 5.0f;
        Vector3 deltaPosition = artObj.transform.position - m_CandyPosition.transform.position;
        float totalTime = deltaPosition.magnitude / speed;
        Tweener tweener = m_CandyPosition.transform.DOMove(artObj.transform.position, totalTime).SetEase(Ease.Linear);
        tweener.onComplete = () => {
            
            TrackEntry te = sk.state.SetAnimation(0, "aniHappy", false);
            sk.state.AddAnimation(0, "aniIdle", true, 0);
            DOTween.Sequence().AppendInterval(1.2833333f).AppendCallback(() => {
                if (callback != null)
                {
                    callback();
                }
            });
        };
    }

    /// <summary>
    /// Flies at 5 units/s to the "candyOutPosition" object before FinishGame runs.
    /// </summary>
    private void CandyFlyOut(TweenCallback callback = null)
    {
        GameObject candyOutPositionObj = GameObject.Find("candyOutPosition");
        Transform candyTransform = m_CandyPosition.transform.Find("candy");
        SkeletonAnimation sk = candyTransform.GetComponent<SkeletonAnimation>();
        sk.state.SetAnimation(0, "aniSpeedUp", true);

        float speed = 5.0f;
        Vector3 deltaPosition = candyOutPositionObj.transform.position - m_CandyPosition.transform.position;
        float totalTime = deltaPosition.magnitude / speed;
        Tweener tweener = m_CandyPosition.transform.DOMove(candyOutPositionObj.transform.position, totalTime).SetEase(Ease.Linear);
        tweener.onComplete = () => {
            if (callback != null)
            {
                callback();
            }
        };
    }

    private void CandyAmazedAnimation()
    {
        Transform candyTransform = m_CandyPosition.transform.Find("candy");
        SkeletonAnimation sk = candyTransform.GetComponent<SkeletonAnimation>();
        sk.state.SetAnimation(0, "aniAmaze", false);
        sk.state.AddAnimation(0, "aniIdle", true, 0);
    }

    /// <summary>
    /// The first active child of "node" is the sprite for the segment's current direction. It plays
    /// the hit animation once, then loops rest. The hit particle fires and the trail particle
    /// stops, since the candy has now used that link.
    /// </summary>
    private void HitBossBody(GameObject body)
    {
        Transform nodeTransform = body.transform.Find("node");
        GameObject activeBody = null;

        List<Transform> children = JalroTec.GetChildren(nodeTransform);
        foreach (Transform child in children)
        {
            if (child.gameObject.activeSelf)
            {
                activeBody = child.gameObject;
                break;
            }
        }

        SkeletonAnimation sa = activeBody.GetComponent<SkeletonAnimation>();
        sa.state.ClearTracks();
        sa.state.SetAnimation(0, "aniHit", false);
        sa.state.AddAnimation(0, "aniRest", true, 0);

        ParticleSystem hitParticle = body.transform.Find("p006_hit").GetComponent<ParticleSystem>();
        hitParticle.Play();

        Transform lineTransform = body.transform.Find("p005_line");
        ParticleSystem linePaticle = lineTransform.GetComponent<ParticleSystem>();
        linePaticle.Stop();
        Common.PlaySoundEffect("P006:p006_hit");
    }

    /// <summary>
    /// Every segment except the head shakes once, then rests. The callback waits 3 s under the id
    /// "BossSwing" so StopBossBehaviour can cancel it.
    /// </summary>
    private void BossSwing(TweenCallback callback = null)
    {
        for(int i = 0; i < m_MonsterBodysList.Count; ++i)
        {
            if (i == 0)
            {
                continue;
            }

            GameObject body = m_MonsterBodysList[i];

            Transform nodeTransform = body.transform.Find("node");
            GameObject activeBody = null;

            List<Transform> children = JalroTec.GetChildren(nodeTransform);
            foreach (Transform child in children)
            {
                if (child.gameObject.activeSelf)
                {
                    activeBody = child.gameObject;
                    break;
                }
            }

            SkeletonAnimation sa = activeBody.GetComponent<SkeletonAnimation>();
            sa.state.SetAnimation(0, "anishake", false);
            sa.state.AddAnimation(0, "aniRest", true, 0);
        }

        DOTween.Sequence().AppendInterval(3.0f).AppendCallback(() => {
            if (callback != null)
            {
                callback();
            }
        }).SetId("BossSwing");
    }

    /// <summary>
    /// Each segment starts after its own random 0–1 s delay: it shakes (the head does not), plays
    /// its "p006_out" particle, and 3 s later flies off 15–20 units while spinning by up to ±540°
    /// over 1–2 s. The callback is tied to the head's flight. The boom sound only starts if it is
    /// not already playing, so overlapping segments do not stack it.
    /// </summary>
    private void BossDie(TweenCallback callback = null)
    {
        for(int i = 0; i < m_MonsterBodysList.Count; ++i)
        {
            int temp = i;

            DOTween.Sequence().AppendInterval(UnityEngine.Random.Range(0.0f, 1.0f)).AppendCallback(()=> {
                GameObject body = m_MonsterBodysList[temp];

                if (temp != 0)
                {
                    Transform nodeTransform = body.transform.Find("node");
                    GameObject activeBody = null;

                    List<Transform> children = JalroTec.GetChildren(nodeTransform);
                    foreach (Transform child in children)
                    {
                        if (child.gameObject.activeSelf)
                        {
                            activeBody = child.gameObject;
                            break;
                        }
                    }

                    SkeletonAnimation sa = activeBody.GetComponent<SkeletonAnimation>();
                    sa.state.SetAnimation(0, "anishake", false);
                    sa.state.AddAnimation(0, "aniRest", true, 0);
                }

                DOTween.Sequence().AppendInterval(3.0f).AppendCallback(() => {
                    float distance = UnityEngine.Random.Range(15.0f, 20.0f);
                    float angle = UnityEngine.Random.Range(-180.0f, 180.0f);
                    Vector3 direction = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);

                    float totalTime = UnityEngine.Random.Range(1.0f, 2.0f);
                    Tweener tween1 = body.transform.DOBlendableLocalMoveBy(direction * distance, totalTime);
                    
                    float angleRotation = UnityEngine.Random.Range(-540.0f, 540.0f);
                    Tweener tween2 = body.transform.DORotate(new Vector3(0, 0, angleRotation), totalTime, RotateMode.WorldAxisAdd);

                    if (temp == 0)
                    {
                        tween1.onComplete += () => {
                            if (callback != null)
                            {
                                callback();
                            }
                        };
                    }

                    if (!Common.IsPlaySoundEffect("P006:p006_boom"))
                    {
                        Common.PlaySoundEffect("P006:p006_boom");
                    }
                });

                ParticleSystem hitParticle = body.transform.Find("p006_out").GetComponent<ParticleSystem>();
                hitParticle.Play();
            });
        }


    }

    /// <summary>
    /// Fades each background cell's alpha to 0 over 0.2 s, keeping its colour.
    /// </summary>
    private void ClearAllGrids()
    {
        Fill fillObj = m_OriginalFill;
        foreach (Fill.GridInfo gridInfo in fillObj.gridInfos)
        {
            GameObject pathGrid = (GameObject)gridInfo.userData;
            SpriteRenderer sp = pathGrid.GetComponent<SpriteRenderer>();
            DOTween.To(() => {
                return sp.color;
            }, (x) => {
                sp.color = x;
            }, new Color(sp.color.r, sp.color.g, sp.color.b, 0), 0.2f);
        }
    }

    /// <summary>
    /// Kills any unfinished reduction first, so a new one starts from the bar's current fill. The
    /// "healthdown" particle moves left by the same fraction of the bar width; for example, a width
    /// of 400 with 5 hits moves it 80 units per hit.
    /// </summary>
    private void UIBarReduce()
    {
        DOTween.Kill("UIReduce");
        Transform barTransform = JalroTec.GetChildByNameRecursively(m_UI_Bar.transform, "bar");
        UITexture tex = barTransform.GetComponent<UITexture>();
        DOTween.To(() => {
            return tex.fillAmount;
        }, (x) => {
            tex.fillAmount = x;
        }, tex.fillAmount - m_ReduceOneTime, 0.3f).SetId("UIReduce");

        Transform particle = JalroTec.GetChildByNameRecursively(m_UI_Bar.transform, "healthdown");
        particle.GetComponent<ParticleSystem>().Play();
        Tweener temp = particle.transform.DOBlendableLocalMoveBy(new Vector3(-tex.width * m_ReduceOneTime, 0, 0), 0.3f);
        temp.onComplete += () => {
            particle.GetComponent<ParticleSystem>().Stop();
        };
        temp.SetId("UIReduce");

        m_HitCount--;
    }

    /// <summary>
    /// Checks for exactly 0, so a count that drops below zero would not finish the game.
    /// </summary>
    private bool CheckGameIsFinished()
    {
        if (m_HitCount == 0)
        {
            Debug.Log("GameFinish");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Shows a full bar and puts the "healthdown" particle half the bar width right of its local
    /// origin; for example, 200 for a width of 400. Each hit then moves it left from there.
    /// </summary>
    private void UIBarIn()
    {
        m_UI_Bar.SetActive(true);

        Transform barTransform = JalroTec.GetChildByNameRecursively(m_UI_Bar.transform, "bar");
        UITexture tex = barTransform.GetComponent<UITexture>();
        tex.fillAmount = 1.0f;

        Transform particle = JalroTec.GetChildByNameRecursively(m_UI_Bar.transform, "healthdown");
        particle.transform.localPosition = new Vector3(tex.width * tex.fillAmount / 2, 0, 0);
        particle.GetComponent<ParticleSystem>().Stop();
    }

    private void UIBarOut()
    {
        m_UI_Bar.GetComponent<Animator>().Play("ProgressOut", 0);
    }

    private void UIBossIn()
    {
        m_UI_BossIn.SetActive(true);
    }

    private void UISuccess()
    {
        m_UI_Success.SetActive(true);
    }

    /// <summary>
    /// Flips the candy horizontally toward the direction it moved since the last recorded change.
    /// Purely vertical movement keeps the current facing, and the stored position only updates on
    /// frames with movement.
    /// </summary>
    private void Update()
    {
        Vector3 deltaPosition = m_CandyPosition.transform.position - m_CandyLastPosition;
        if (!deltaPosition.Equals(Vector3.zero))
        {
            Transform candyTransform = m_CandyPosition.transform.Find("candy");

            if (deltaPosition.x < 0)
            {
                candyTransform.localScale = new Vector3(Mathf.Abs(candyTransform.localScale.x) * -1f, candyTransform.localScale.y, candyTransform.localScale.z);
            }
            else if (deltaPosition.x > 0)
            {
                candyTransform.localScale = new Vector3(Mathf.Abs(candyTransform.localScale.x), candyTransform.localScale.y, candyTransform.localScale.z);
            }
            m_CandyLastPosition = m_CandyPosition.transform.position;
        }
    }

    protected override void GameRealStart()
    {
        // Only clearing of the lock that OnTouchBegan checks.
        m_GameIsLock = false;
    }

    private bool GameIsLock()
    {
        return m_GameIsLock;
    }

    /// <summary>
    /// Hands the callback to the GameObjectScreenShot component on the "screenShot" object.
    /// </summary>
    private void ScreenShot(UnityAction<Texture2D> callback = null)
    {
        GameObject screenShotObj = GameObject.Find("screenShot");
        GameObjectScreenShot goss = screenShotObj.GetComponent<GameObjectScreenShot>();
        goss.ScreenShot(callback);
    }

    /// <summary>
    /// Builds hint points from the configured path only, not the bridge: each point is the segment
    /// now on that cell, offset by (0.4, -0.5). After startDelay the finger fades in, moves 0.2 s
    /// per cell, fades out and snaps back, does this twice, then waits restartDelay. It loops
    /// endlessly if isLoops is set. Both sequences share an id from the sprite's hash, so
    /// HideFingerHint stops a pending start as well as a running loop.
    /// </summary>
    private void ShowFingerHint(float startDelay = 5.0f, bool isLoops = true, float restartDelay = 5.0f)
    {
        GameObject houseObj = GameObject.Find("mainHouse");
        Transform junkNode = houseObj.transform.Find("junkNode");
        int pathNumber = (int)DataManagerShortcuts.GetUserData(junkNode, "ConfigNumber");
        Fill fillObj = (Fill)DataManagerShortcuts.GetUserData(junkNode, "FillObject");

        List<Vector3> positionList = new List<Vector3>();
        List<int> pathIndexs = m_PathConfig[pathNumber].path;
        foreach(int pathIndex in pathIndexs)
        {
            Fill.GridInfo gridInfo = fillObj.gridInfos[pathIndex];
            GameObject gridObj = (GameObject)gridInfo.userData;

            positionList.Add(gridObj.transform.position + new Vector3(0.4f, -0.5f, 0));
        }

        SpriteRenderer target = m_FingerSprite;
        target.gameObject.SetActive(true);
        target.color = new Color(target.color.r, target.color.g, target.color.b, 0);
        target.transform.position = positionList[0];
        Sequence seq = DOTween.Sequence();

        seq.AppendInterval(startDelay).AppendCallback(() => {
            Sequence tempSeq = DOTween.Sequence();

            tempSeq.Append(DOTween.To(() => { return target.color; }, (x) => { target.color = x; }, new Color(target.color.r, target.color.g, target.color.b, 1), 0.2f));
            for (int i = 1; i < positionList.Count; ++i)
            {
                tempSeq.Append(target.transform.DOMove(positionList[i], 0.2f).SetEase(Ease.Linear));
            }

            tempSeq.Append(DOTween.To(() => { return target.color; }, (x) => { target.color = x; }, new Color(target.color.r, target.color.g, target.color.b, 0), 0.2f)).AppendCallback(()=> {
                target.transform.position = positionList[0];
            });

            tempSeq.Append(DOTween.To(() => { return target.color; }, (x) => { target.color = x; }, new Color(target.color.r, target.color.g, target.color.b, 1), 0.2f));
            for (int i = 1; i < positionList.Count; ++i)
            {
                tempSeq.Append(target.transform.DOMove(positionList[i], 0.2f).SetEase(Ease.Linear));
            }

            tempSeq.Append(DOTween.To(() => { return target.color; }, (x) => { target.color = x; }, new Color(target.color.r, target.color.g, target.color.b, 0), 0.2f)).AppendCallback(() => {
                target.transform.position = positionList[0];
            });

            tempSeq.AppendInterval(restartDelay);

            tempSeq.SetId(target.GetHashCode() + "MoveHint");

            if (isLoops)
            {
                tempSeq.SetLoops(-1);
            }

        });

        seq.SetId(target.GetHashCode() + "MoveHint");
    }

    private void HideFingerHint()
    {
        SpriteRenderer target = m_FingerSprite;

        DOTween.Kill(target.GetHashCode() + "MoveHint");

        target.gameObject.SetActive(false);
    }

    /// <summary>
    /// Serializable so path lists can be edited on the component in the inspector.
    /// </summary>
    [Serializable]
    public class PathInfo
    {
        public List<int> path;
    }
}
