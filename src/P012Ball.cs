/*
 * A ball in a bubble-shooter style game. It finds the shared P012 controller once, plays a
 * randomly timed idle animation, and reacts to trigger contacts. A flying ball that touches a
 * placed ball asks the controller to insert it. A placed ball that touches a boundary is removed
 * through m_PB, falls with gravity and a random push, and plays a warning animation and sound.
 * Callback makes the listed balls fall after a delay, and falling balls are destroyed when they
 * leave the "bottom" trigger.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;
using Random = UnityEngine.Random;

public class P012Ball : MonoBehaviour
{
    public enum BallStatus
    {
        NOT_SHOOT = 0,
        SHOOT = 1,
        INSERT = 2,
        DESTROY = 3,
        FALL = 4
    }

    /// <summary>
    /// Static, so every ball shares the controller looked up by the name "PBase" in the first Awake
    /// that runs.
    /// </summary>
    private static P012 p012;
    /// <summary>
    /// Hides Component.tag. Balls whose value is "bomb" or "top" skip the idle animation loop.
    /// </summary>
    public string tag;
    public BallStatus status;

    private SkeletonAnimation sk;

    void Awake()
    {
        if (p012 == null)
        {
            p012 = GameObject.Find("PBase").GetComponent<P012>();
        }

        sk = GetComponent<SkeletonAnimation>();
    }

    void Start()
    {
        if (tag != "bomb" && tag != "top")
        {
            AddAnimation();
        }
    }

    void OnDestroy()
    {
        // Kills any pending sequence by the id built in AddAnimation, so its callback never runs
        // on a destroyed skeleton.
        DOTween.Kill("AddAnimation" + gameObject.GetHashCode());
    }
    
    void AddAnimation()
    {
        // Each pass waits 2 to 20 seconds, plays the special pop once, queues the looping idle,
        // then schedules itself again. The chain runs until OnDestroy kills it by id.
        DOTween.Sequence()
            .AppendInterval(Random.Range(2f, 20f))
            .AppendCallback(() =>
            {
                sk.state.SetAnimation(0, "aniPopSpecial", false);
                sk.state.AddAnimation(0, "aniPopIdle", true, 0);
                AddAnimation();
            })
            .SetId("AddAnimation"+gameObject.GetHashCode());
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        //碰到球
        P012Ball otherBall = collision.GetComponent<P012Ball>();
        if (otherBall != null)
        {
            // Only a flying (SHOOT) ball hitting a placed (INSERT) ball triggers insertion. The
            // controller gets this ball and the one it hit.
            if (otherBall.status == BallStatus.INSERT && status == BallStatus.SHOOT)
            {
                p012.InsertDynamicBall(gameObject, collision.gameObject);
            }
        }

        //碰到黑线
        if (this.status == BallStatus.INSERT)
        {
            if (collision.gameObject.name == "left" || collision.gameObject.name == "right" || collision.gameObject.name == "popTop" || collision.gameObject.name =="popBottom")
            {
                int index = p012.m_PB.GetBallInfoIndex(this.gameObject);
                // -1 means m_PB has no entry for this ball. The status then stays INSERT and only
                // the warning effects play.
                if (index != -1)
                {
                    p012.m_PB.InsertDynamicBallInfo(null, null, index, Callback);
                    status = BallStatus.FALL;
                    Rigidbody2D rb = GetComponent<Rigidbody2D>();
                    rb.gravityScale = 3;
                    // Integer Random.Range excludes its maximum, so the push is -25..25
                    // horizontally and -50..50 vertically.
                    rb.AddForce(new Vector2(Random.Range(-25,26), Random.Range(-50, 51)));
                }
                // A "popTop" hit matches none of the branches below, so it only plays the sound.
                Animator warningLinesAni = p012.m_WarningLinesNode.GetComponent<Animator>();
                if (collision.gameObject.name == "left")
                {
                    warningLinesAni.Play("line@leftLineCrush", 0, 0);
                }
                else if (collision.gameObject.name == "right")
                {
                    warningLinesAni.Play("line@rightLineCrush", 0, 0);
                }
                else if (collision.gameObject.name == "popBottom")
                {
                    warningLinesAni.Play("line@bottomLineCrush",0,0);
                }

                Common.PlaySoundEffect("P007:p007_2"); //vo碰撞警示声
            }
        }
    }

    /// <summary>
    /// Repeats the enter logic every frame of overlap, so a ball that becomes INSERT while already
    /// inside a boundary is still handled. Once its status is FALL, nothing here runs again.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (this.status == BallStatus.INSERT)
        {
            if (collision.gameObject.name == "left" || collision.gameObject.name == "right" || collision.gameObject.name == "popTop" || collision.gameObject.name =="popBottom")
            {
                int index = p012.m_PB.GetBallInfoIndex(this.gameObject);
                if (index != -1)
                {
                    p012.m_PB.InsertDynamicBallInfo(null, null, index, Callback);
                    status = BallStatus.FALL;
                    Rigidbody2D rb = GetComponent<Rigidbody2D>();
                    rb.gravityScale = 3;
                    rb.AddForce(new Vector2(Random.Range(-25,26), Random.Range(-50, 51)));
                }
                Animator warningLinesAni = p012.m_WarningLinesNode.GetComponent<Animator>();
                if (collision.gameObject.name == "left")
                {
                    warningLinesAni.Play("line@leftLineCrush", 0, 0);
                }
                else if (collision.gameObject.name == "right")
                {
                    warningLinesAni.Play("line@rightLineCrush", 0, 0);
                }
                else if (collision.gameObject.name == "popBottom")
                {
                    warningLinesAni.Play("line@bottomLineCrush",0,0);
                }

                Common.PlaySoundEffect("P007:p007_2"); //vo碰撞警示声
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // A ball is destroyed only if it is FALL and leaves "bottom". Balls still INSERT pass
        // through untouched.
        if (collision.gameObject.name == "bottom" && status == BallStatus.FALL)
        {
            status = BallStatus.DESTROY;
            Destroy(this.gameObject);
            Debug.Log("DestroyFallBall");
        }
    }

    //中心球碰撞后 使四周的球掉落
    private void Callback(PuzzleBobble pb, string insertedTag, object insertObj, List<object> matchedList, List<object> willFallList)
    {
        foreach (var t in willFallList)
        {
            var go = (GameObject) t;
            // Set at once, not after the delay, so these balls skip the INSERT boundary handling
            // while they wait 0.2 seconds.
            go.GetComponent<P012Ball>().status = BallStatus.FALL;

            DOTween.Sequence()
                .AppendInterval(0.2f)
                .AppendCallback(() =>
                {
                    Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                    rb.gravityScale = 3;
                    rb.AddForce(new Vector2(Random.Range(-25,26), Random.Range(-50, 51)));
                    // Moves the ball under m_FallNode so it no longer sits with the placed balls.
                    go.transform.parent = p012.m_FallNode.transform;
                });
        }
    }
}
