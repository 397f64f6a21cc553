using DG.Tweening;
using System.Collections;
using UnityEngine;

// P010: the candy rides after the monkey boss, who throws parts at her. A tap while a part is in reach sends it back
// at the boss (P010Candy); a part that reaches her hurts her. The boss falls when his life is gone.
public class P010Run1 : PBase
{
    public GameObject m_Item;           // the thrown part, named "items" (Rigidbody2D, CircleCollider2D, fly1/fly2 particles)
    public Transform m_ThrowPoint;
    public Transform m_Candy;
    public Animator m_Monkey;
    public int m_MonkeyLife = 5;
    public float m_ThrowInterval = 2.5f;
    public float m_FlyTime = 1.5f;
    public float mEffectSpeed = 1.2f;

    int mLife;
    bool mEnd;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P010;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        WJSound2D.PauseBackgroundMusic();
        mLife = m_MonkeyLife;
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        P010Candy.instance.mEffectSpeed = mEffectSpeed;
        Common.PlaySoundEffect("P010:p010_motor");
        Common.PlaySoundEffect("Monkey:bossname");
        NGUIEventDelegate click = CandyUtils.FindGameObject("UI Root", "ClickScreen").AddComponent<NGUIEventDelegate>();
        click.OnTouchBegin += (sender) => P010Candy.instance.TouchScreen();
        CheckGameLock();
    }

    protected override void GameRealStart()
    {
        Common.PlaySoundEffect("Candy:p010_vo01");
        StartCoroutine(ThrowItems());
    }

    IEnumerator ThrowItems()
    {
        while (!mEnd)
        {
            yield return new WaitForSeconds(m_ThrowInterval);
            if (mEnd) yield break;
            ThrowItem();
        }
    }

    // The part flies to the candy; if she has not sent it back by then (its collider is still a trigger), it hits her.
    // Sent back, it leaves this flight (P010Candy kills it) and breaks on the boss (P010HurtBoss).
    void ThrowItem()
    {
        GameObject item = Instantiate(m_Item, m_ThrowPoint.position, Quaternion.identity);
        item.name = "items";
        item.SetActive(true);
        m_Monkey.Play("aniThrow");
        Common.PlaySoundEffect("P010:p010_partOut");
        Collider2D col = item.GetComponent<CircleCollider2D>();
        Tweener fly = item.transform.DOMove(m_Candy.position, m_FlyTime).SetEase(Ease.Linear);
        fly.OnComplete(() =>
        {
            if (!mEnd && col.isTrigger)
            {
                P010Candy.instance.g_attackTrans = item.transform;
                P010Candy.instance.hurtcandy();
            }
            Destroy(item);
        });
    }

    public void AfterHurtCandy()
    {
        m_Monkey.Play("aniLaugh");
        Common.PlaySoundEffect("Monkey:laugh");
    }

    public void HurtMonkey()
    {
        if (mEnd) return;
        mLife--;
        m_Monkey.Play("aniHurt");
        Common.PlaySoundEffect("P010:p010_monkeyHit");
        Common.PlaySoundEffect("Monkey:hit");
        if (mLife <= 0)
        {
            StartCoroutine(EndGame());
        }
    }

    IEnumerator EndGame()
    {
        mEnd = true;
        m_Monkey.Play("aniDie");
        Common.PlaySoundEffect("P010:p010_motorBreak");
        Common.PlaySoundEffect("Monkey:die");
        yield return new WaitForSeconds(1);
        Common.PlaySoundEffect("P010:p010_monkeyDrop");
        Common.PlaySoundEffect("Common:win");
        if (CheckCanTakePhoto())
            TakePhotoInGame();
        yield return new WaitForSeconds(1.5f);
        FinishGame();
    }

    public void TakePhoto()
    {
        if (Random.Range(1, 20) == 1 && CheckCanTakePhoto())
            Invoke("DoTakePhoto", 0.3f);
    }

    void DoTakePhoto()
    {
        TakePhotoInGame();
    }
}
