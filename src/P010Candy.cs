/*
 * Lets a screen tap launch whichever item last entered this object's trigger, and tracks a hit
 * combo that drives the counter display and two background effects. OnTriggerEnter2D stores an
 * entering collider named "items" in g_attackTrans, and TouchScreen fires it through AttackItems
 * and AttackAni. Each launch raises mComboNum and the score, shows the counter and steps the
 * effects up. hurtcandy renames the held item "null" so it can no longer be launched, zeroes the
 * combo through MissAni, and the effects then fade out. Item launching runs on every tap, while
 * the attack animation is gated by a 0.2 s coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class P010Candy : MonoBehaviour {

    /// <summary>
    /// Only the first instance to run Awake is stored here.
    /// </summary>
    public static P010Candy instance;
    private Animator mCandyAnimator;
    private P010Run1 p010run;
    private Sequence sequence;
    /// <summary>
    /// Item waiting to be launched; it is set by OnTriggerEnter2D and cleared after a launch.
    /// </summary>
    public Transform g_attackTrans;
    private int mComboNum;
    private int mTotalScore;
    private int mMissNum;
    private GameObject mNumber1, mNumber2, mComboPar;
    private GameObject attackParticles;
    public Sprite[] number;
    private Animator mEffect1, mEffect2;
    private bool mDoEffect1, mDoEffect2;
    [HideInInspector]
    public float mEffectSpeed;

    bool canTouchScreen = true;

    void Awake()
    {
        if (instance==null)
        {
            instance = this;
        }
        p010run = GameObject.Find("PBase").GetComponent<P010Run1>(); 
        mEffect1 = CandyUtils.FindGameObject("Art", "effect1").GetComponent<Animator>();
        mEffect2 = CandyUtils.FindGameObject("Art", "effect2").GetComponent<Animator>();
        mNumber1 = CandyUtils.FindGameObject("Art", "number1");
        mNumber2 = CandyUtils.FindGameObject("Art", "number2");
        mComboPar = CandyUtils.FindGameObject("Art", "comboPar");
    }

    private void Start()
    {
        SpriteRenderer comboSpr = mComboPar.transform.Find("comboObj").GetComponent<SpriteRenderer>();
        comboSpr.sprite = Resources.Load("UI/P009Run1/Sprite/combo/" + CandyUtils.GetSpriteNameByLang("combo_cn"), typeof(Sprite)) as Sprite;
        // When the sprite that loads is the one named "combo_cn", the digit sprites are shifted
        // 0.5 units left.
        if (comboSpr.sprite.name.Equals("combo_cn"))
        {
            mNumber1.transform.localPosition -= new Vector3(0.5f, 0, 0);
            mNumber2.transform.localPosition -= new Vector3(0.5f, 0, 0);
        }


        attackParticles = transform.Find("p009_attack").gameObject;
        // The Spine skeleton is driven by a Mecanim Animator, which is reached through its
        // translator.
        mCandyAnimator = GetComponent<Spine.Unity.SkeletonAnimator>().Translator.Animator;
        // The counter stays invisible until the first DoComboAni pulse scales it up.
        mComboPar.transform.localScale = Vector3.zero;
    }

    //主动点击屏幕，召唤物品攻击
    public void TouchScreen()
    {
        // The item is launched before the gate check, so taps during the 0.2 s animation lock
        // still fire items.
        AttackItems();

        if (!canTouchScreen) return;
        StartCoroutine(attackAni());
    }

    //召唤一个物品攻击
    void AttackItems()
    {
        
        // A name of "null" means hurtcandy has already marked this item, so it cannot be launched.
        if (g_attackTrans == null || g_attackTrans.name.Equals("null")) return;
        AttackAni();   



    }


    void AttackAni()
    {
        Common.PlaySoundEffect("P010:p010_partAttack");
        attackParticles.GetComponent<ParticleSystem>().Play();
        g_attackTrans.DOKill();
        g_attackTrans.position = attackParticles.transform.position;
        // Integer Random.Range excludes its upper bound, so the vertical speed is 0, 1 or 2 while
        // the horizontal speed is 30.
        g_attackTrans.GetComponent<Rigidbody2D>().velocity = new Vector2(30, Random.Range(0, 3));
        // Turning off the trigger makes the collider solid, so the item takes part in physical
        // collisions such as OnCollisionEnter2D.
        g_attackTrans.GetComponent<CircleCollider2D>().isTrigger = false;
        g_attackTrans.DORotate(new Vector3(0, 0, Random.Range(150, 300)), 1);
        g_attackTrans.Find("fly1").GetComponent<ParticleSystem>().Stop();
        g_attackTrans.Find("fly2").GetComponent<ParticleSystem>().Play();
        // Clearing the item ensures each captured item is launched only once.
        g_attackTrans = null;
        mComboNum++;
        // The score grows with the combo: the first hit adds 2, the second 3, the third 4.
        mTotalScore += 1 + mComboNum;
        // A hit resets the miss streak, so the third-miss voice can play again later.
        mMissNum = 0;
        if (mComboNum >= 2)
        {
            DoComboAni();
        }

        // Plays on every fifth consecutive hit: 5, 10, 15 and so on.
        if (mComboNum != 0 && mComboNum % 5 == 0)
        {
            Common.PlaySoundEffect("Candy:tone");
        }
        DoComboEffect();
        p010run.TakePhoto();
    }

    //连击中断
    void MissAni()
    {
        mComboPar.gameObject.SetActive(false);
        mMissNum++;
        mComboNum = 0;
        DoComboEffect();
        // Uses == rather than >=, so the voice plays once per streak of misses, on the third.
        if (mMissNum == 3)
        {
            Common.PlaySoundEffect("Candy:p010_vo02");
        }
    }

    //打到糖果
    public void hurtcandy()
    {
        // The hit count increments before the combo resets.
        Singleton<GameManager>.Instance.P009HitTime++;
        MissAni();
        mCandyAnimator.Play("aniDizzy");
        if (g_attackTrans != null)
        {
            g_attackTrans.name = "null";
        }
        Common.PlaySoundEffect("P010:p010_partCrash");
        p010run.AfterHurtCandy();
        // MissAni runs first, so on a third miss the voice line is already playing and the generic
        // hurt sound is skipped.
        if (!Common.IsPlaySoundEffect("Candy:p010_vo02"))
        {
            Common.PlaySoundEffect("Candy:candy_hurt"); 
        }
    }

    IEnumerator attackAni()
    {
        canTouchScreen = false;
        // The integer range gives an attack variant from 1 to 4; the parameter returns to 0 after
        // 0.2 s.
        int at = Random.Range(1, 5);
        mCandyAnimator.SetInteger("attackInt", at);
        yield return new WaitForSeconds(0.2f);
        canTouchScreen = true;
        mCandyAnimator.SetInteger("attackInt", 0);

    }
 

    void DoComboAni()
    {
        mComboPar.gameObject.SetActive(true);
        // Stops the previous pulse so that rapid hits do not stack scale tweens.
        sequence.Kill(false);
        // The counter shows one less than mComboNum, so it first appears at 2 hits as index 1. At
        // 12 hits, comboNum 11 sets both digits to number[1].
        int comboNum = mComboNum - 1;
        if (comboNum < 10)
        {
            mNumber2.gameObject.SetActive(false);
            mNumber1.GetComponent<SpriteRenderer>().sprite = number[comboNum];
        }
        else
        {
            mNumber2.gameObject.SetActive(true);
            mNumber1.GetComponent<SpriteRenderer>().sprite = number[comboNum / 10];
            mNumber2.GetComponent<SpriteRenderer>().sprite = number[comboNum % 10];
        }
        sequence = DOTween.Sequence();
        // The counter pulses up to 1.1 and settles at 0.9 scale.
        sequence.Append(mComboPar.transform.DOScale(Vector3.one * 1.1F, 0.1F)).Append(mComboPar.transform.DOScale(Vector3.one * 0.9F, 0.1F));
    }

    void DoComboEffect()
    {
        // The thresholds are 16 or more for effect2, 6 to 15 for effect1, and below 6 for fading
        // both out. The flags keep each intro from replaying while its combo band lasts.
        if (mComboNum >= 16)
        {
            if (!mDoEffect2)
            {
                mEffect2.gameObject.SetActive(true);
                mEffect2.Play("effect1@In");
                mEffect2.transform.Find("particle").GetComponent<ParticleSystem>().Play();
                // One second after the intro, effect2 takes mEffectSpeed and both effects restart
                // their idle loops from the start.
                Invoke("ResetEffect1AndSetSpeed", 1);
                mDoEffect2 = true;
            }

        }
        else if (mComboNum >= 6)
        {
            if (!mDoEffect1)
            {
                mEffect1.gameObject.SetActive(true);
                mEffect1.Play("effect1@In");
                // One second after the intro, effect1 adopts mEffectSpeed.
                Invoke("SetEffect1Speed", 1);
                mEffect1.transform.Find("particle").GetComponent<ParticleSystem>().Play();
                Common.PlaySoundEffect("P009:01");
                mDoEffect1 = true;
            }
        }
        else if (mComboNum < 6)
        {
            SetOffAnimation();
        }

    }

    void SetEffect1Speed()
    {
        mEffect1.speed = mEffectSpeed;
    }

    void ResetEffect1AndSetSpeed()
    {
        mEffect2.speed = mEffectSpeed;
        mEffect1.Play("effect1@Idle", 0, 0);
        mEffect2.Play("effect2@Idle", 0, 0);
    }

    void SetOffAnimation()
    {
        if (mDoEffect2)
        {
            mEffect2.Play("effect2@Out");
            mEffect2.transform.Find("particle").GetComponent<ParticleSystem>().Stop();
            mDoEffect2 = false;
        }
        if (mDoEffect1)
        {
            print("do");
            mEffect1.Play("effect1@Out");
            mEffect1.transform.Find("particle").GetComponent<ParticleSystem>().Stop();
            mDoEffect1 = false;
        }
        // Speeds return to normal so the next intro plays at its authored rate.
        mEffect1.speed = 1;
        mEffect2.speed = 1;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name.Equals("items"))
        {
            // Only a collider named exactly "items" is captured; a later one replaces any item
            // still waiting.
            g_attackTrans = collision.transform;
        }

    }


}
