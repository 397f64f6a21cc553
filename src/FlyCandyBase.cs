/*
 * Moves a flying candy. On each physics step, the forward speed eases toward a target and the
 * parent layer shifts along x. The candy itself rises on a tap and falls under gravity, staying
 * within minY..maxY. Update counts down two timers: a hit keeps the target speed where the hit
 * left it until mStopLeftTime ends, and the shield raises the target to speedupSpeed until
 * mSheildLeftTime ends. Subclasses supply IsFlying, canTouch, Hit and the collisions, and they
 * call Speedup and StopCameraShake.
 */
using UnityEngine;
using Cinemachine;

// 飞行的Candy：点击屏幕向上飞，松开后下落；所在层按当前速度向前飞；被撞后停一会，护盾期间无敌
public class FlyCandyBase : MonoBehaviour
{
    public float normalSpeed = 4f;      // 向前飞行速度
    public float speedupSpeed = 8f;     // 加速时的速度
    public float acceleration = 6f;     // 速度变化快慢
    public float flyUpSpeed = 5f;       // 点击一次向上的速度
    public float gravity = 12f;         // 下落加速度
    public float minY = -3f;
    public float maxY = 3f;
    public float sheildTime = 3f;       // 护盾时间

    protected GameObject mGameLayer;    // 接收点击的游戏层
    protected Transform mCandyLayerTrans;
    protected Animator mCandyAnimator;
    protected Animator mShieldAnimator;
    protected CinemachineVirtualCamera virualCamera;

    /// <summary>
    /// Only subclasses set this flag; the base OnTouchBegin ignores taps while it is false.
    /// </summary>
    protected bool canTouch;
    protected bool mIsHit;
    protected bool mIsSheild;
    protected float mStopLeftTime;
    protected float mSheildLeftTime;
    protected float currentSpeed;
    protected float toSpeed;
    protected float upSpeed;

    protected virtual void Awake()
    {
        mGameLayer = CandyUtils.FindGameObject("Art", "Game");
        mCandyLayerTrans = transform.parent;
        mCandyAnimator = GetComponent<Animator>();
        mShieldAnimator = CandyUtils.FindGameObject(gameObject, "shield").GetComponent<Animator>();
        virualCamera = FindObjectOfType<CinemachineVirtualCamera>();
    }

    protected virtual void Start()
    {
        // Taps on the game layer drive the upward push.
        mGameLayer.GetComponent<NGUIEventDelegate>().OnTouchBegin += OnTouchBegin;
    }

    protected virtual void Update()
    {
        if (mIsHit)
        {
            mStopLeftTime -= Time.deltaTime;
            if (mStopLeftTime <= 0)
                mIsHit = false;
        }
        if (mIsSheild)
        {
            mSheildLeftTime -= Time.deltaTime;
            if (mSheildLeftTime <= 0)
            {
                mIsSheild = false;
                mShieldAnimator.Play("ShieldOut");
            }
        }
    }

    // 是否在向前飞
    protected virtual bool IsFlying()
    {
        return true;
    }

    void FixedUpdate()
    {
        // While the candy is hit, toSpeed keeps whatever value the hit set, so the candy stays at
        // that speed until mStopLeftTime runs out.
        if (!mIsHit)
            toSpeed = IsFlying() ? (mIsSheild ? speedupSpeed : normalSpeed) : 0;
        // Example: with acceleration 6 and a 0.02 s step, speed changes by at most 0.12 per step,
        // so going from 0 to normalSpeed 4 takes about 0.67 s.
        currentSpeed = Mathf.MoveTowards(currentSpeed, toSpeed, acceleration * Time.deltaTime);
        // The whole candy layer moves forward; the candy's own localPosition changes only in y.
        mCandyLayerTrans.position += new Vector3(currentSpeed * Time.deltaTime, 0, 0);

        // When the candy is not flying, its height and upSpeed stay as they are.
        if (!IsFlying())
            return;
        upSpeed -= gravity * Time.deltaTime;
        Vector3 pos = transform.localPosition;
        pos.y = Mathf.Clamp(pos.y + upSpeed * Time.deltaTime, minY, maxY);
        // Touching either bound zeroes upSpeed. A candy resting on minY does not build downward
        // speed, and one pressed against maxY drops as soon as the taps stop.
        if (pos.y <= minY || pos.y >= maxY)
            upSpeed = 0;
        transform.localPosition = pos;
    }

    protected virtual void OnTouchBegin(NGUIEventDelegate sender)
    {
        if (!canTouch)
            return;
        // A tap sets the rising speed rather than adding to it, so quick taps do not stack.
        upSpeed = flyUpSpeed;
        mCandyAnimator.SetTrigger("fly");
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
    }

    protected virtual void Hit()
    {
    }

    // 出背包：背上飞行背包，准备飞行
    public void FlyPoint()
    {
        mCandyAnimator.Play("FlyPoint");
        Common.PlaySoundEffect("Common:fly");
    }

    // 吃到加速：护盾期间加速且不会被撞
    protected void Speedup()
    {
        Common.PlaySoundEffect("P001:p001_speedup");
        mIsSheild = true;
        mSheildLeftTime = sheildTime;
        mShieldAnimator.Play("ShieldIn");
    }

    // 震动结束，恢复操作
    protected void StopCameraShake()
    {
        virualCamera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().enabled = false;
        mGameLayer.GetComponent<NGUIEventDelegate>().enabled = true;
    }
}
