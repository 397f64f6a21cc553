/*
 * Candy player for the boss stage. Touch is enabled only while P002Fly is in Play. Touching a
 * "ball" bullet or the "Ufo" calls Hit, which stops movement, disables the game layer's input,
 * plays the hit animation, shakes the camera for 0.5 s and starts a 1 s stun. Update counts down
 * the stun and shield timers.
 */
using UnityEngine;
using Cinemachine;

public class P002Candy : FlyCandyBase
{
    P002Fly pbase;
    P002Ufo ufo;

    protected override void Awake()
    {
        base.Awake();
        pbase = GameObject.Find("PBase").GetComponent<P002Fly>();
    }

    protected override void Start()
    {
        base.Start();
        ufo = CandyUtils.FindGameObject("Art", "UfoBoss").GetComponent<P002Ufo>();
    }

    protected override void Hit()
    {
        // A current stun or an active shield ignores the hit, so overlapping contacts count once.
        if (mIsHit || mIsSheild)
            return;
        Common.PlaySoundEffect("Candy:candy_hurt");
        // This counter is shared with P001Fly, which resets it and reports it.
        GameManager.Instance.P001HitTime++;
        currentSpeed = 0;
        mGameLayer.GetComponent<NGUIEventDelegate>().enabled = false;

        mIsHit = true;
        toSpeed = 0;

        // 震动画面0.5秒
        virualCamera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().enabled = true;
        mCandyAnimator.SetTrigger("hit");
        Invoke("StopCameraShake", 0.5f);
        // Stun length in seconds; Update decreases it by deltaTime and clears mIsHit at zero.
        // Example: at 60 fps the stun ends after about 60 frames.
        mStopLeftTime = 1;
    }

    protected override void Update()
    {
        // 飞行阶段才可以操作
        if (pbase.currentStatus == P002Fly.FlyStatus.Play)
            canTouch = true;
        else
            canTouch = false;

        // 倒计时恢复
        if(mIsHit)
        {
            mStopLeftTime -= Time.deltaTime;
            if (mStopLeftTime <= 0)
                mIsHit = false;
        }

        // 倒计时无敌
        if(mIsSheild)
        {
            mSheildLeftTime -= Time.deltaTime;
            if (mSheildLeftTime <= 0)
            {
                mIsSheild = false;
                // The shield's out animation plays once, when the timer reaches zero.
                mShieldAnimator.Play("ShieldOut");
            }
        }
    }


    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
        Debug.Log("candy OnTriggerEnter2D:" + collision.gameObject.name);
        GameObject go = collision.gameObject;
        var goname = go.name;
        // Prefix matching also catches cloned names such as "ball(Clone)". A bullet hit also tells
        // P002Fly to explode that bullet and makes the UFO react.
        if (goname.StartsWith("ball"))        // 被子弹击中
        {
            Common.PlaySoundEffect("P002:p002_hitcandy");
            pbase.BulletBomb(go);
            Hit();
            ufo.Happy();
        }
        else if (goname.StartsWith("Ufo"))        // 撞到UFO
        {
            Common.PlaySoundEffect("P001:p001_hitbuilding");
            Hit();
        }
    }
}
