/*
 * Drives the runner character. Blocks and speed pickups reach it through 2D trigger contacts, and
 * it holds up to two blocks until the player taps to knock them away. It also keeps the combo,
 * score and miss counts, which drive a digit display and two tiers of screen effects. Taps come in
 * from P009Run's screen handler through TouchScreen. Hits and pickups change the shared
 * P009Run.runSpeed by fixed amounts, and Update takes each change back when its timer runs out. In
 * tutorial mode the run freezes at the first block until the player taps.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using UnityEngine;

public class P009Candy : MonoBehaviour {

    /// <summary>
    /// Only the first instance to wake is stored here. P009Run reads it directly, so a second candy
    /// in the scene would never receive taps.
    /// </summary>
    public static P009Candy instance;
    SkeletonAnimator mCandySk;
    Animator mCandyAnimator;
    P009Run p009run;
    Sequence sequence;
    /// <summary>
    /// Two-slot queue of blocks in reach. attackTrans holds the newest block, and attackTrans1
    /// holds an older one that was pushed aside when a second block arrived. AttackAni always
    /// knocks attackTrans1 away first.
    /// </summary>
    Transform attackTrans;
    Transform attackTrans1;
    /// <summary>
    /// Cleared for 0.2 s by attackAni. This only limits how often the attack animation restarts;
    /// knocking blocks away is not limited by it.
    /// </summary>
    bool canTouchScreen = true;
    int comboNum;
    int totalScore;
    int missNum;
    AnimatorStateInfo animatorInfo;
    /// <summary>
    /// While true, runSpeed carries an extra +0.1. Taps are ignored and blocks are knocked away
    /// automatically on contact.
    /// </summary>
    bool doSpeedUp;
    /// <summary>
    /// While true, runSpeed carries a -0.035 penalty and the animator runs at half speed. Update,
    /// AttackAni and a speed pickup each end it by adding the 0.035 back.
    /// </summary>
    bool doHurt;
    /// <summary>
    /// Both timers are public, but hurtcandy and OnTriggerEnter2D overwrite them with 2 and 4 each
    /// time, so values set in the Inspector only count until the first hit or pickup.
    /// </summary>
    public float doHurtTime = 2f;
    public float doSpeedUpTime = 4f;
    bool tip;
    GameObject number1;
    GameObject number2;
    GameObject mComboPar;
    GameObject attackParticles;
    GameObject tipHand;
    GameObject mSpeedLine;
    Animator mEffect1;
    Animator mEffect2;
    ParticleSystem mEffectParticle1;
    ParticleSystem mEffectParticle2;
    Animator mHintcircle;
    bool mDoEffect1;
    bool mDoEffect2;
    public Sprite[] number;
    [HideInInspector]
    public float mEffectSpeed;
    /// <summary>
    /// Stops the block-attack sound from stacking. After it plays, the sound stays muted for 0.2 s
    /// until CantAudio clears this flag.
    /// </summary>
    bool mCanAudio = true;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        number1 = CandyUtils.FindGameObject("Art", "number1");
        number2 = CandyUtils.FindGameObject("Art", "number2");
        mComboPar = CandyUtils.FindGameObject("Art", "comboPar");
        SpriteRenderer comboSprite = mComboPar.transform.Find("comboObj").GetComponent<SpriteRenderer>();
        comboSprite.sprite = Resources.Load("UI/P009Run1/Sprite/combo/" + CandyUtils.GetSpriteNameByLang("combo_cn"), typeof(Sprite)) as Sprite;
        // When the loaded sprite's name is combo_cn, the two digit sprites move 0.5 units left to
        // fit that label's layout.
        if (comboSprite.sprite.name.Equals("combo_cn"))
        {
            number1.transform.localPosition -= new Vector3(0.5f, 0, 0);
            number2.transform.localPosition -= new Vector3(0.5f, 0, 0);
        }
        attackParticles = transform.Find("p009_attack").gameObject;
        tipHand = CandyUtils.FindGameObject("UI Root", "hand");
        mSpeedLine = CandyUtils.FindGameObject("Art", "speedLine");

        p009run = GameObject.Find("PBase").GetComponent<P009Run>();
        mCandySk = GetComponent<SkeletonAnimator>();
        mEffect1 = CandyUtils.FindGameObject("Art", "effect1").GetComponent<Animator>();
        mEffect2 = CandyUtils.FindGameObject("Art", "effect2").GetComponent<Animator>();
        mEffectParticle1 = mEffect1.transform.Find("particle").GetComponent<ParticleSystem>();
        mEffectParticle2 = mEffect2.transform.Find("particle").GetComponent<ParticleSystem>();
        mHintcircle = transform.Find("hintcircle").GetComponent<Animator>();
    }

    void Start()
    {
        // The Animator comes from the Spine translator, so it can only be read here in Start,
        // after the SkeletonAnimator has set itself up in its own Awake.
        mCandyAnimator = mCandySk.Translator.Animator;
        mComboPar.gameObject.SetActive(false);
        if (Singleton<GameManager>.Instance.p009Tip)
        {
            tip = true;
        }
        // No CanPlayP009 key means the level has not been unlocked yet. The lock stops P009Run
        // from advancing the progress bar.
        if (!PlayerPrefs.HasKey("CanPlayP009"))
        {
            p009run.mGameIsLock = true;
        }
    }

    void Update()
    {
        //恢复跑步速 2秒钟
        if (doHurt)
        {
            // Counts down from 2 s. A new hit sets it back to 2, so the slowdown lasts 2 s after
            // the last hit and the 0.035 penalty is applied only once.
            doHurtTime -= Time.deltaTime;
            if (doHurtTime <= 0)
            {
                mCandyAnimator.speed = 1;
                p009run.runSpeed += 0.035f;
                doHurt = false;
            }
        }

        //加速4秒
        if (doSpeedUp)
        {
            doSpeedUpTime -= Time.deltaTime;
            if (doSpeedUpTime <= 0)
            {
                mCandyAnimator.Play("aniRun");
                transform.Find("speedUp").gameObject.SetActive(false);
                mSpeedLine.gameObject.SetActive(false);
                doSpeedUp = false;
                // Takes back the +0.1 that the first pickup added. Extra pickups only extended the
                // timer, so they don't need their own subtraction.
                p009run.runSpeed -= 0.1f;
            }
       }
    }

    //触摸屏幕
    public void TouchScreen()
    {
        // During a speed-up, contact already attacks, so taps are ignored completely.
        if (doSpeedUp)
            return;

        // Tutorial freeze: the first block that arrived paused the music, the movement and the
        // animator. A tap on that block undoes all three and kills the looping hand tween, which
        // was tagged with the hand's transform.
        if (tip && attackTrans != null)
        {
            ZWBackgroundMusic.instance.ResumeBackgroundMusic();
            p009run.canMove = true;
            tipHand.gameObject.SetActive(false);
            tipHand.transform.DOKill(false);
            mCandyAnimator.speed = 1;
        }
        // Runs before the canTouchScreen check, so rapid taps still knock blocks away even while
        // the attack animation is locked.
        AttackItems();

        if (canTouchScreen == false)
            return;

        StartCoroutine(attackAni());
    }

    //攻击动画
    IEnumerator attackAni()
    {
        mHintcircle.Play("hintcircle@hit", 0, 0);
        canTouchScreen = false;
        // The integer overload excludes the upper bound, so this yields 1–4.
        int at = Random.Range(1, 5); //假设有1、2、3、4 四种动画
        mCandyAnimator.SetInteger("attackInt", at);
        yield return new WaitForSeconds(0.2f); //0.2f 表示至少等待0.2秒才会继续执行以下代码
        canTouchScreen = true;
        mCandyAnimator.SetInteger("attackInt", 0);
    }

    void AttackItems()
    {
        if (attackTrans1 != null || attackTrans != null)
        {
            AttackAni();
        }
    }

    void AttackAni()
    {

        GameObject attackBlock;
        // CantAudio turns the sound back on 0.2 s later.
        if (mCanAudio)
        {
            Common.PlaySoundEffect("P009:p009_blockAttack");
            Invoke("CantAudio", 0.2f);
            mCanAudio = false;
        }

        // The first block hit ends the tutorial for good by clearing both the local flag and the
        // GameManager flag. If the level is still locked, the combo is reset and P009Run is asked
        // to re-check the lock after 0.5 s.
        if (tip)
        {
            tip = false;
            Common.StopSoundEffect("Candy:p009_vo02");
            Singleton<GameManager>.Instance.p009Tip = false;
            if (p009run.mGameIsLock)
            {
                mComboPar.gameObject.SetActive(false);
                if (!PlayerPrefs.HasKey("CanPlayP009") || p009run.IsGameLock())
                {
                    comboNum = 0;
                    p009run.InvokeGameLock();
                }
            }
        }
        // The older, pushed-aside block goes first, so blocks leave in the order they arrived.
        if (attackTrans1 != null)
        {
            attackBlock = attackTrans1.gameObject;
            attackTrans1 = null;
        }
        else
        {
            attackBlock = attackTrans.gameObject;
            attackTrans = null;
        }
        attackParticles.GetComponent<ParticleSystem>().Play();
        attackParticles.transform.position = attackBlock.transform.position;
        attackBlock.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 101;

        //遮罩上方的特效
        attackBlock.transform.Find("outparticle").gameObject.SetActive(true);
        //相应的几个方块
        attackBlock.transform.GetChild(2).gameObject.SetActive(false);

        // Turning off the collider and renaming the block keeps it from hitting the trigger again.
        // The new name also no longer starts with "bloc".
        attackBlock.transform.GetComponent<BoxCollider2D>().enabled = false;
        attackBlock.name = "Domove";
        // Flings the block toward a random whole-number point, x 16–23 and y 4–19, over 2 s while
        // it turns a full circle. The block is destroyed when the move tween finishes.
        attackBlock.transform.DOMove(new Vector3(Random.Range(16, 24), Random.Range(4, 20), 0), 2f).OnComplete(() =>
        {
            Destroy(attackBlock.gameObject);
        });
        attackBlock.transform.DORotate(new Vector3(0, 0, 360), 2f, RotateMode.LocalAxisAdd);

        if (doHurt)
        {
            mCandyAnimator.speed = 1;
            p009run.runSpeed += 0.035f;
            doHurt = false;
        }
        comboNum++;
        // Each hit scores 1 plus the new combo. Combo hits 1, 2 and 3 add 2, 3 and 4, for a total
        // of 9.
        totalScore = totalScore + 1 + comboNum;
        missNum = 0;
        if (comboNum >= 2)
        {
            DoComboAni();
        }
        // A tone plays on every fifth combo hit unless the speed-up voice line is still playing.
        if (comboNum != 0 && comboNum % 5 == 0)
        {
            if (!Common.IsPlaySoundEffect("Candy:p009_vo03"))
                Common.PlaySoundEffect("Candy:tone");
        }

        DoComboEffect();
        p009run.TakePhoto();
    }

    void MissAni()
    {
        mComboPar.gameObject.SetActive(false);
        // During a speed-up, a hit neither breaks the combo nor counts as a miss. The combo is
        // still hidden, though.
        if (!doSpeedUp)
        {
            missNum++;
            comboNum = 0;
        }
        DoComboEffect();
    }

    //被撞击
    public void hurtcandy()
    {
        Singleton<GameManager>.Instance.P009HitTime++;
        Common.PlaySoundEffect("P009:p009_blockCrash");
        Common.PlaySoundEffect("Candy:candy_hurt");
        MissAni();
        // Only the first hit in a row cuts speed. Later hits while dizzy only restart the 2 s
        // timer and the dizzy animation.
        if (doHurt == false)
        {
            p009run.runSpeed -= 0.035f;
            mCandyAnimator.speed = 0.5f;
            mCandyAnimator.Play("aniDizzy");
            doHurtTime = 2;
            doHurt = true;
        }
        else
        {
            doHurtTime = 2;
            mCandyAnimator.Play("aniDizzy");
        }
    }

    void DoComboAni()
    {
        mComboPar.gameObject.SetActive(true);
        // Kills the previous pulse so that a fast series of hits does not stack scale tweens on
        // the combo label.
        sequence.Kill(false);
        // Shows comboNum - 1, split into tens and units digits. For example, comboNum 13 gives num
        // 12, which shows number[1] and number[2]. Under 10, only number1 is used.
        int num = comboNum - 1;
        if (num < 10)
        {
            number2.gameObject.SetActive(false);
            number1.GetComponent<SpriteRenderer>().sprite = number[num];
        }
        else
        {
            number2.gameObject.SetActive(true);
            number1.GetComponent<SpriteRenderer>().sprite = number[num / 10];
            number2.GetComponent<SpriteRenderer>().sprite = number[num % 10];
        }
        sequence = DOTween.Sequence();
        sequence.Append(mComboPar.transform.DOScale(Vector3.one * 1.1F, 0.05f))
            .Append(mComboPar.transform.DOScale(Vector3.one * 0.9F, 0.5f));
    }

    void DoComboEffect()
    {
        // Tiers: 16 or more starts effect2, 6–15 starts effect1, and under 6 turns both off. The
        // flags make each intro play only once per entry. When effect2 starts, effect1 is left
        // running.
        if (comboNum >= 16)
        {
            if (!mDoEffect2)
            {
                mEffect2.gameObject.SetActive(true);
                mEffect2.Play("effect1@In");
                mEffectParticle2.Play();
                // After the 1 s intro, effect2 takes the song-specific speed, and both effects
                // restart their idle clips from time 0 so they stay in sync.
                Invoke("ResetEffect1AndSetSpeed", 1);
                mDoEffect2 = true;
            }

        }
        else if (comboNum >= 6)
        {
            if (!mDoEffect1)
            {
                mEffect1.gameObject.SetActive(true);
                mEffect1.Play("effect1@In");
                // The song-specific speed is applied only after the 1 s intro, so the intro itself
                // plays at normal speed.
                Invoke("SetEffect1Speed", 1);
                mEffectParticle1.Play();
                Common.PlaySoundEffect("P009:01");
                mDoEffect1 = true;
            }
        }
        else if (comboNum < 6)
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
        // Each effect's Out clip plays only if that effect is active. The speeds are reset either
        // way, so the next intro starts at 1.
        if (mDoEffect2)
        {
            mEffect2.Play("effect2@Out");
            mEffect2.transform.Find("particle").GetComponent<ParticleSystem>().Stop();
            mDoEffect2 = false;
        }
        if (mDoEffect1)
        {
            mEffect1.Play("effect1@Out");
            mEffect1.transform.Find("particle").GetComponent<ParticleSystem>().Stop();
            mDoEffect1 = false;
        }

        mEffect1.speed = 1;
        mEffect2.speed = 1;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {

        string name = collision.name;
        // Colliders are told apart by the first four letters of their names: "spee" for speed
        // pickups and "bloc" for blocks.
        name = name.Substring(0, 4);
        if (name.Equals("spee"))
        {
            Common.PlaySoundEffect("P009:p009_speedUp");
            Common.PlaySoundEffect("Candy:p009_vo03");
            Destroy(collision.gameObject);
            // A pickup also cures dizziness at once and returns the 0.035 speed penalty.
            if (doHurt == true)
            {
                mCandyAnimator.speed = 1;
                p009run.runSpeed += 0.035f;
                doHurt = false;
            }
          
            // The +0.1 boost is added only on the first pickup. Later pickups during a speed-up
            // only set the 4 s timer back.
            if (!doSpeedUp)
            {
                p009run.runSpeed += 0.1f;
                transform.Find("speedUp").gameObject.SetActive(true);
                mSpeedLine.gameObject.SetActive(true);
            }
            doSpeedUp = true;
            doSpeedUpTime = 4f;
            mCandyAnimator.Play("aniSpeedUp");
            // Plays aniSpeedUp again 0.3 s later, in addition to the play just above.
            Invoke("SpeedUp", 0.3f);
        }
        else if (name.Equals("bloc"))
        {
            if (tip)
            {
                Common.PlaySoundEffect("Candy:p009_vo02");
                ZWBackgroundMusic.instance.PauseBackgroundMusic();
                p009run.canMove = false;
                tipHand.gameObject.SetActive(true);
                mCandyAnimator.speed = 0;
                // The hand rocks between 0 and 15 degrees forever. SetTarget lets TouchScreen stop
                // it with DOKill on the hand's transform.
                Sequence handSeq = DOTween.Sequence();
                handSeq.Append(tipHand.transform.DORotate(new Vector3(0, 0, 15), 0.3f))
                    .Append(tipHand.transform.DORotate(new Vector3(0, 0, 0), 0.3f)).SetLoops(-1).SetTarget(tipHand.transform);
            }
            //尽量保证可以完美打击
            if (attackTrans != null)
            {
                // A new block arriving while one is still waiting counts as a hit on the candy.
                // The waiting block still moves to the second slot and can be knocked away, and
                // the new block takes the first slot.
                hurtcandy();
                attackTrans1 = attackTrans;
                attackTrans = collision.transform;
            }
            else
            {
                attackTrans = collision.transform;
            }
            // During a speed-up, every block is attacked as soon as it arrives.
            if (doSpeedUp)
            {
                StartCoroutine(attackAni());
                AttackItems();
            }
        }
    }

    void SpeedUp()
    {
        doSpeedUp = true;
        mCandyAnimator.Play("aniSpeedUp");
    }

    void CantAudio()
    {
        mCanAudio = true;
    }
}
