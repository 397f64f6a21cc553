/*
 * Runs a bubble-shooter round against a boss. SuperAwake turns every BallConfig asset into a flat
 * tag list. SuperStart builds the PuzzleBobble grid from one random list and, after the boss's
 * entrance delay, checks the pack lock and spawns the first ball under m_BallFollower. A touch
 * release fires that ball; when a contact reaches InsertDynamicBall, it picks a neighbouring cell
 * and hands the ball to PuzzleBobble, and Callback pops matches, drops loose balls, then either
 * ends the game or spawns the next ball. m_TouchEnabled allows one shot per spawned ball, and
 * m_GameIsLock blocks shots until GameRealStart runs.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

// P012: the bubble boss. The same ball grid as P011 (PuzzleBobble, levels from Resources/Configs), held between warning
// lines; every match hits the boss, and when no coloured ball is left the boss is beaten and the game ends. A ball pushed
// onto a warning line falls (P012Ball).
public class P012 : PBase
{
    public float m_Spacing = 1f;
    public float m_BallSpeed = 20f;
    public int m_RowWidth = 11;
    public GameObject m_ShootPoint;
    public GameObject m_BobbleNode;
    public GameObject m_BallFollower;
    public GameObject m_WarningLinesNode;
    public GameObject m_FallNode;
    public Animator m_Boss;
    public PuzzleBobble m_PB;

    /// <summary>
    /// One flat tag list per BallConfig asset; an empty string marks a NONE cell.
    /// </summary>
    List<List<string>> m_Config = new List<List<string>>();
    /// <summary>
    /// Stays true until PBase calls GameRealStart, which happens only once the pack is free; until
    /// then OnTouchEnded ignores every release.
    /// </summary>
    bool m_GameIsLock = true;
    bool m_TouchEnabled;
    /// <summary>
    /// Set once by GameFinishFunc; after that CreateDynamicBall spawns nothing.
    /// </summary>
    bool m_Finished;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P012;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        foreach (var config in Resources.LoadAll<BallConfig>("Configs/"))
        {
            List<string> cfg = new List<string>();
            // Rows are read from the last to the first, so the asset's last row comes first in the
            // list.
            for (int i = config.config.row.Count - 1; i >= 0; --i)
            {
                foreach (var ballType in config.config.row[i].ballList)
                {
                    // NONE becomes an empty string; any other type becomes its lower-case name,
                    // which InitPuzzleBobble and CreateDynamicBall also use as the prefab name.
                    cfg.Add(ballType == BallConfig.BallType.NONE ? string.Empty : ballType.ToString().ToLower());
                }
            }
            m_Config.Add(cfg);
        }
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        InitPuzzleBobble();
        TouchEventTrigger t = TouchEventTrigger.GetTrigger(GameObject.Find("touchEventArea"));
        t.onTouchEnded += OnTouchEnded;
        m_Boss.Play("boss@in");
        Common.PlaySoundEffect("P012:p012_bossIn");
        // The first ball is created even while the pack is locked, but it cannot be fired until
        // m_GameIsLock is cleared.
        DOTween.Sequence().AppendInterval(1.5f).AppendCallback(() =>
        {
            CheckGameLock();
            CreateDynamicBall();
        });
    }

    protected override void GameRealStart()
    {
        m_GameIsLock = false;
    }

    // Six blank rows, the level's rows, then two rows of "top" balls that hold the rest.
    void InitPuzzleBobble()
    {
        m_PB = PuzzleBobble.Create(m_RowWidth, true);
        // (2*m_RowWidth-1)*3 empty infos: with width 11 that is 21*3 = 63 cells for the six blank
        // rows.
        for (int i = 0; i < (2 * m_RowWidth - 1) * 3; ++i)
        {
            m_PB.AddOneStaticBallInfo(new PuzzleBobble.BallInfo());
        }
        var tags = m_Config[Random.Range(0, m_Config.Count)];
        // After the level's tags come 2*m_RowWidth-1 extra cells (21 for width 11), which get the
        // "top" prefab, an empty tag and isTop.
        for (int i = 0; i < tags.Count + (2 * m_RowWidth - 1); ++i)
        {
            PuzzleBobble.BallInfo info = new PuzzleBobble.BallInfo();
            string prefab = i < tags.Count ? tags[i] : "top";
            info.tag = i < tags.Count ? tags[i] : string.Empty;
            info.isTop = i >= tags.Count;
            // Empty level cells get no GameObject, so their userData stays null and
            // InsertDynamicBall treats them as free places.
            if (prefab != string.Empty)
            {
                info.userData = Instantiate(Resources.Load<GameObject>("UI/P012Bubble2/Prefabs/" + prefab), m_BobbleNode.transform, false);
            }
            m_PB.AddOneStaticBallInfo(info);
            if (info.userData != null)
            {
                // Rows that are not the wider kind shift half a spacing right; rows step by
                // spacing*0.5/tan(30°), about 0.866 for m_Spacing 1, the height of hexagonal
                // packing.
                float x = info.columnIndex * m_Spacing + (info.isWiderRow ? 0 : m_Spacing * 0.5f);
                ((GameObject)info.userData).transform.localPosition = new Vector3(x, info.rowIndex * m_Spacing * 0.5f / Mathf.Tan(Mathf.PI / 6f), 0);
            }
        }
        // Moves the node left by half the row span, (11-1)*1*0.5 = 5 for the defaults, so the
        // columns sit centred on the node's old x.
        m_BobbleNode.transform.position += new Vector3(-(m_RowWidth - 1) * m_Spacing * 0.5f, 0, 0);
    }

    void CreateDynamicBall()
    {
        // Only one ball waits in the follower at a time; a call while one is waiting does nothing.
        if (m_Finished || m_BallFollower.transform.childCount > 0)
        {
            return;
        }
        // Colours are drawn only from tags still in the grid, so a new ball can always match
        // something; top balls have empty tags and are skipped.
        List<string> tagPool = new List<string>();
        foreach (var info in m_PB.ballInfosList)
        {
            if (!string.IsNullOrEmpty(info.tag) && !tagPool.Contains(info.tag))
            {
                tagPool.Add(info.tag);
            }
        }
        // No coloured ball left means the round is over, so nothing is spawned.
        if (tagPool.Count == 0)
        {
            return;
        }
        GameObject goBall = Instantiate(Resources.Load<GameObject>("UI/P012Bubble2/Prefabs/" + tagPool[Random.Range(0, tagPool.Count)]), m_BallFollower.transform, false);
        goBall.GetComponent<P012Ball>().status = P012Ball.BallStatus.NOT_SHOOT;
        Common.PlaySoundEffect("P012:p012_newPop");
        m_TouchEnabled = true;
    }

    // Releasing the touch shoots the ball toward it; an aim below 10 degrees off the floor is refused.
    void OnTouchEnded(GameObject go, TouchEventData data)
    {
        if (!m_TouchEnabled || m_GameIsLock)
        {
            return;
        }
        Vector3 aim = data.worldPosition - m_ShootPoint.transform.position;
        // Signed angle from the shoot point to the touch, in -180..180: positive above the shoot
        // point, negative below.
        float angle = Vector3.Angle(aim, Vector3.right) * Mathf.Sign(aim.y);
        // Aims within 10 degrees of horizontal, and every aim below the shoot point, are refused.
        if (angle < 10 || angle > 170)
        {
            return;
        }
        P012Ball ball = m_BallFollower.GetComponentInChildren<P012Ball>();
        if (ball == null)
        {
            return;
        }
        // Cleared before firing so a second release cannot fire again; only CreateDynamicBall sets
        // it back.
        m_TouchEnabled = false;
        ball.transform.parent = m_BobbleNode.transform;
        ball.transform.position = m_ShootPoint.transform.position;
        // The waiting ball is a trigger; turning that off lets its collider take part in physics
        // contacts while it flies.
        ball.GetComponent<Collider2D>().isTrigger = false;
        float a = angle * Mathf.Deg2Rad;
        // Example: angle 90 gives velocity (0, m_BallSpeed), straight up at 20 units per second by
        // default.
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Cos(a) * m_BallSpeed, Mathf.Sin(a) * m_BallSpeed);
        ball.status = P012Ball.BallStatus.SHOOT;
    }

    // The shot ball takes the free place beside the ball it met, on the side it came from.
    public void InsertDynamicBall(GameObject initiativeObj, GameObject passiveObj)
    {
        int originalIndex = m_PB.GetBallInfoIndex(passiveObj);
        if (originalIndex == -1)
        {
            return;
        }
        Vector3 temp = initiativeObj.transform.position - passiveObj.transform.position;
        // Direction of the shot ball as seen from the ball it hit; six 60-degree sectors, each
        // centred on one hex direction, choose the neighbour.
        float angle = Vector3.Angle(temp, Vector3.right) * Mathf.Sign(temp.y);
        // Vertical step between rows, spacing*0.5*tan(60°), about 0.866 for spacing 1, the same
        // height the grid layout uses.
        float h = m_Spacing * 0.5f * Mathf.Tan(Mathf.PI / 3f);
        int index;
        Vector3 offset;
        // Example: a shot ball lying below and to the left at about -120 degrees takes the
        // left-down neighbour, half a spacing left and one row down.
        if (angle >= -150 && angle < -90) { index = m_PB.GetLeftDownBallInfoIndex(originalIndex); offset = new Vector3(-m_Spacing * 0.5f, -h); }
        else if (angle >= -90 && angle < -30) { index = m_PB.GetRightDownBallInfoIndex(originalIndex); offset = new Vector3(m_Spacing * 0.5f, -h); }
        else if (angle >= -30 && angle < 30) { index = m_PB.GetRightBallInfoIndex(originalIndex); offset = new Vector3(m_Spacing, 0); }
        else if (angle >= 30 && angle < 90) { index = m_PB.GetRightUpBallInfoIndex(originalIndex); offset = new Vector3(m_Spacing * 0.5f, h); }
        else if (angle >= 90 && angle < 150) { index = m_PB.GetLeftUpBallInfoIndex(originalIndex); offset = new Vector3(-m_Spacing * 0.5f, h); }
        else { index = m_PB.GetLeftBallInfoIndex(originalIndex); offset = new Vector3(-m_Spacing, 0); }

        P012Ball ball = initiativeObj.GetComponent<P012Ball>();
        // If there is no neighbour on that side or the place is taken, the shot ball is thrown
        // away and a new one is made 0.1 seconds later.
        if (index == -1 || m_PB.ballInfosList[index].userData != null)
        {
            ball.status = P012Ball.BallStatus.DESTROY;
            Destroy(initiativeObj);
            DOTween.Sequence().AppendInterval(0.1f).AppendCallback(CreateDynamicBall);
            return;
        }
        ball.status = P012Ball.BallStatus.INSERT;
        initiativeObj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Stopped and made a trigger again so it no longer collides while it slides into place
        // over 0.1 seconds.
        initiativeObj.GetComponent<Collider2D>().isTrigger = true;
        initiativeObj.transform.DOLocalMove(passiveObj.transform.localPosition + offset, 0.1f);
        // Callback receives the objects PuzzleBobble reports as matched and as falling after this
        // insert.
        m_PB.InsertDynamicBallInfo(ball.tag, initiativeObj, index, Callback);
    }

    void Callback(PuzzleBobble pb, string insertedTag, object insertObj, List<object> matchedList, List<object> willFallList)
    {
        // Matched balls stop colliding, play their pop animation and are destroyed after 0.5
        // seconds.
        foreach (var o in matchedList)
        {
            GameObject go = (GameObject)o;
            go.GetComponent<P012Ball>().status = P012Ball.BallStatus.DESTROY;
            go.GetComponent<Collider2D>().enabled = false;
            go.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "aniPopDie", false);
            Destroy(go, 0.5f);
        }
        // Loose balls are moved under m_FallNode and pulled down with gravity scale 3.
        foreach (var o in willFallList)
        {
            GameObject go = (GameObject)o;
            go.GetComponent<P012Ball>().status = P012Ball.BallStatus.FALL;
            go.GetComponent<Rigidbody2D>().gravityScale = 3;
            go.transform.parent = m_FallNode.transform;
        }
        if (matchedList.Count > 0)
        {
            m_Boss.Play("boss@hit", 0, 0);
            Common.PlaySoundEffect("P012:p012_bossHit");
            // Each match has a 5 in 100 chance of a photo while fewer than three have been taken.
            if (CheckCanTakePhoto() && JalroTec.RandomProbability(5, 100))
            {
                TakePhotoInGame();
            }
        }
        // The 0.6 second wait lets pops play out before the grid is checked; it runs after every
        // insert, whether or not anything matched.
        DOTween.Sequence().AppendInterval(0.6f).AppendCallback(() =>
        {
            if (CheckGameIsFinished()) GameFinishFunc();
            else CreateDynamicBall();
        });
    }

    /// <summary>
    /// True once no cell holds a tag, so only top balls and empty cells are left.
    /// </summary>
    bool CheckGameIsFinished()
    {
        foreach (var ball in m_PB.ballInfosList)
        {
            if (!string.IsNullOrEmpty(ball.tag)) return false;
        }
        return true;
    }

    void GameFinishFunc()
    {
        // Guards against a second call from a later callback.
        if (m_Finished) return;
        m_Finished = true;
        m_Boss.Play("boss@defeat");
        Common.PlaySoundEffect("P012:p012_bossDefeat");
        Common.PlaySoundEffect("Common:win");
        if (CheckCanTakePhoto())
        {
            TakePhotoInGame();
        }
        // FinishGame runs two seconds later, after the defeat animation has started.
        DOTween.Sequence().AppendInterval(2f).AppendCallback(FinishGame);
    }
}
