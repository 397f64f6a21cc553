/*
 * Creates the boss UFO with one of three random skins. After StartMove, it fires a ball every
 * fireInterval seconds while P002Fly is in Play, adding each ball to P002Fly's mBulletList. Once
 * bulletCount balls are out, the next tick cancels firing and flies the UFO away, and the success
 * effect shows when that move ends.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

// P002 的UFO：随机外形，开始后在Candy前方上下移动并发射糖球，发完后飞走，Candy获胜
public class P002Ufo : MonoBehaviour
{
    public int bulletCount = 5;         // 发射数量
    public float fireInterval = 1.5f;   // 发射间隔
    public float bulletSpeed = 6f;

    public int UfoType { get; private set; }

    SkeletonAnimation mUfoSk;
    P002Fly pbase;
    int mFireNum;

    public static P002Ufo LoadUfo()
    {
        GameObject go = Common.InstantiateDump("UI/P002Fly2/Prefabs/UfoBoss", GameObject.Find("Art"), true);
        go.name = "UfoBoss";
        go.transform.localPosition = new Vector3(6, 0, 0);     // 在Candy右前方
        P002Ufo ufo = go.GetComponent<P002Ufo>();
        // Integer Random.Range excludes its maximum, so the skin is ufo1, ufo2 or ufo3.
        ufo.UfoType = Random.Range(1, 4);
        ufo.mUfoSk.skeleton.SetSkin("ufo" + ufo.UfoType);
        return ufo;
    }

    void Awake()
    {
        mUfoSk = GetComponent<SkeletonAnimation>();
        pbase = GameObject.Find("PBase").GetComponent<P002Fly>();
    }

    public void Happy()
    {
        mUfoSk.state.SetAnimation(0, "aniHappy", false);
        mUfoSk.state.AddAnimation(0, "aniFly", true, 0);
    }

    public void StartMove()
    {
        mUfoSk.state.SetAnimation(0, "aniFly", true);
        InvokeRepeating("Fire", fireInterval, fireInterval);
    }

    void Fire()
    {
        // Ticks outside Play are skipped without cancelling the repeat, so firing resumes when
        // play does.
        if (pbase.currentStatus != P002Fly.FlyStatus.Play)
            return;
        // With bulletCount 5, ticks 1 to 5 fire and tick 6 flies the UFO away. At the default 1.5
        // s interval, that is about 9 s after StartMove if play never pauses.
        if (mFireNum >= bulletCount)
        {
            CancelInvoke("Fire");
            FlyAway();
            return;
        }
        mFireNum++;
        GameObject ball = Common.InstantiateDump("UI/P002Fly2/Prefabs/ball", transform.parent.gameObject, true);
        ball.name = "ball" + mFireNum;
        ball.transform.position = transform.position;
        ball.GetComponent<P002Bullet>().speed = bulletSpeed;
        pbase.mBulletList.Add(ball);
        Common.PlaySoundEffect("P002:p002_shoot");
    }

    void FlyAway()
    {
        // Kills other tweens on the transform so they do not fight the exit move.
        transform.DOKill();
        Common.PlaySoundEffect("P001:p001_flyout");
        transform.DOLocalMove(transform.localPosition + new Vector3(15, 5, 0), 1.5f).OnComplete(() =>
        {
            pbase.ShowSuccessEffect();
        });
    }
}
