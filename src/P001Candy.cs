/*
 * Ties the candy's flight to the game step of the P001Fly on PBase. After loading plus one second,
 * the intro starts. In Learning2 the candy stops at x 6 for a tap hint, and at learningRoadLength
 * it switches to Fly. In Fly, reaching roadLength brings in the UFO and may take a photo; once the
 * UFO has left, the step is UfoOut and the next tap calls FlyOut. Obstacles either shield and
 * speed up the candy or stop it for a second with a camera shake.
 */
using System.Collections;
using UnityEngine;
using Cinemachine;
using DG.Tweening;

// P001 的Candy：按游戏状态推进教程、飞行、终点UFO和飞走
public class P001Candy : FlyCandyBase
{
    P001Fly pbase;
    bool mIsLearning2Tip;       // 教程2提示中，等待点击
    bool mIsLearning2Done;

    protected override void Awake()
    {
        base.Awake();
        pbase = GameObject.Find("PBase").GetComponent<P001Fly>();
    }

    protected override void Start()
    {
        base.Start();
        StartCoroutine(PlayIntro());
    }

    // 开场：等转场结束，Candy入场后点亮文字
    IEnumerator PlayIntro()
    {
        // Waits out the loading transition so the intro does not play underneath it.
        while (LoadingScene.IsLoading)
            yield return null;
        yield return new WaitForSeconds(1f);
        pbase.mGameStep = P001Fly.P001GameStep.StartAni;
        pbase.PlayStartAni();
    }

    protected override bool IsFlying()
    {
        var step = pbase.mGameStep;
        if (step == P001Fly.P001GameStep.Learning2)
            return !mIsLearning2Tip;
        return step == P001Fly.P001GameStep.Fly || step == P001Fly.P001GameStep.CandyOut;
    }

    protected override void Update()
    {
        base.Update();
        var step = pbase.mGameStep;
        // Taps count in both lessons, in flight and after the UFO leaves; in any other step they
        // are ignored.
        canTouch = step == P001Fly.P001GameStep.Learning1 || step == P001Fly.P001GameStep.Learning2
            || step == P001Fly.P001GameStep.Fly || step == P001Fly.P001GameStep.UfoOut;
        // Distance is measured by the layer's x, because FixedUpdate moves the layer rather than
        // the candy.
        float x = mCandyLayerTrans.position.x;
        if (step == P001Fly.P001GameStep.Learning2)
        {
            // 接近第一个障碍时提示穿过
            if (!mIsLearning2Done && !mIsLearning2Tip && x >= 6f)
            {
                mIsLearning2Tip = true;
                pbase.StartLearning2();
            }
            if (x >= pbase.learningRoadLength)
                pbase.StartFly();
        }
        else if (step == P001Fly.P001GameStep.Fly && x >= pbase.roadLength)
        {
            ReachEnd();
        }
    }

    // 到终点：UFO出现并拍照，然后飞走
    void ReachEnd()
    {
        // Setting FlyEnd first makes IsFlying false and keeps the Fly check from calling ReachEnd
        // again.
        pbase.mGameStep = P001Fly.P001GameStep.FlyEnd;
        pbase.ShowUfo();
        pbase.PlayEndAni();
        if (pbase.CheckCanTakePhoto())
            pbase.TakePhotoInGame();
        // The UFO starts 5 units ahead of the candy at height 2 and moves 15 right and 3 up over 2
        // s. Only after that move does the fly-out tap work.
        pbase.ufoGo.transform.position = new Vector3(mCandyLayerTrans.position.x + 5, 2, 0);
        pbase.ufoGo.transform.DOMove(pbase.ufoGo.transform.position + new Vector3(15, 3, 0), 2f).OnComplete(() =>
        {
            pbase.ufoGo.SetActive(false);
            pbase.mGameStep = P001Fly.P001GameStep.UfoOut;
        });
    }

    protected override void OnTouchBegin(NGUIEventDelegate sender)
    {
        if (!canTouch)
            return;
        switch (pbase.mGameStep)
        {
            case P001Fly.P001GameStep.Learning1:
                pbase.EndLearning1();
                break;
            case P001Fly.P001GameStep.UfoOut:
                pbase.FlyOut();
                // Returns before the base handler, so the fly-out tap gives no upward push.
                return;
        }
        // The tap that clears the hint marks it done, so passing x 6 again does not bring it back.
        if (mIsLearning2Tip)
        {
            mIsLearning2Tip = false;
            mIsLearning2Done = true;
            pbase.EndLearning2();
        }
        base.OnTouchBegin(sender);
    }

    protected override void Hit()
    {
        if (mIsHit || mIsSheild)
            return;
        Common.PlaySoundEffect("Candy:candy_hurt");
        GameManager.Instance.P001HitTime++;
        // Zeroing toSpeed while mIsHit is set stops FixedUpdate from restoring the speed, so the
        // candy stands still for the 1 s stop time. Touch input stays off until the 0.5 s shake
        // ends.
        currentSpeed = 0;
        toSpeed = 0;
        mIsHit = true;
        mGameLayer.GetComponent<NGUIEventDelegate>().enabled = false;

        // 震动画面0.5秒
        virualCamera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().enabled = true;
        mCandyAnimator.SetTrigger("hit");
        Invoke("StopCameraShake", 0.5f);
        mStopLeftTime = 1;
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
        GameObject go = collision.gameObject;
        P001Obstacle obstacle = go.GetComponentInParent<P001Obstacle>();
        if (obstacle == null)
            return;
        // Speedup items always apply, even while the candy is hit or shielded.
        if (obstacle is P001Speedup)
        {
            obstacle.Hit();
            Speedup();
        }
        else if (obstacle is P001Sign)
        {
            // Signs are skipped entirely while the candy is hit or shielded. Other obstacles still
            // play their sound and get their own Hit; only the candy's Hit ignores them.
            if (mIsHit || mIsSheild)
                return;
            obstacle.Hit(go);
            Hit();
        }
        else
        {
            Common.PlaySoundEffect("P001:p001_hitbuilding");
            obstacle.Hit(go);
            Hit();
        }
    }
}
