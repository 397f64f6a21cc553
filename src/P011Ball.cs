/*
 * Drives one ball object. Ordinary balls loop a random-delay idle animation. A shot ball that
 * touches an inserted ball is reported to the P011_1 component on "PBase". A falling ball is
 * destroyed once it leaves the collider named "bottom".
 */
using UnityEngine;
using DG.Tweening;

public class P011Ball : MonoBehaviour
{
    public enum BallStatus
    {
        NOT_SHOOT,
        SHOOT,
        INSERT,
        DESTROY,
        FALL,
    }

    /// <summary>
    /// Looked up by the first Awake only and shared by every ball.
    /// </summary>
    static P011_1 p011;

    /// <summary>
    /// Hides Component.tag, so the checks here read this field rather than the Unity tag.
    /// </summary>
    public new string tag;
    public BallStatus status;

    Spine.Unity.SkeletonAnimation sk;

    void Awake()
    {
        if (p011 == null)
        {
            p011 = GameObject.Find("PBase").GetComponent<P011_1>();
        }

        sk = GetComponent<Spine.Unity.SkeletonAnimation>();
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
        DOTween.Kill("AddAnimation" + gameObject.GetHashCode());
    }

    /// <summary>
    /// Waits 2 to 20 seconds, plays the special animation once, queues the looping idle, then
    /// schedules itself again. The hash-based id lets OnDestroy kill the pending sequence.
    /// </summary>
    void AddAnimation()
    {
        DOTween.Sequence().AppendInterval(Random.Range(2f, 20f)).AppendCallback(() =>
        {
            sk.state.SetAnimation(0, "aniPopSpecial", false);
            sk.state.AddAnimation(0, "aniPopIdle", true, 0f);
            AddAnimation();
        }).SetId("AddAnimation" + gameObject.GetHashCode());
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        var otherBall = collision.GetComponent<P011Ball>();

        if (otherBall != null && otherBall.status == BallStatus.INSERT && status == BallStatus.SHOOT)
        {
            p011.InsertDynamicBall(gameObject, collision.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "bottom" && status == BallStatus.FALL)
        {
            status = BallStatus.DESTROY;
            Destroy(gameObject);
            Debug.Log("DestroyFallBall");
        }
    }
}
