/*
 * Plays a circle-gesture hint as one DOTween sequence: the icon fades in over 0.2 s, turns a full
 * circle over `duration`, then fades out over 0.2 s. The sequence runs tipCount times. The
 * sequences s2 and s3 and the timing fields come from TipActionBase. When repeatForver is set,
 * each finished run waits restartDelay in s3 and then builds the sequence again.
 */
using UnityEngine;
using DG.Tweening;

// 转圈手势引导：图标淡入，绕自身转一圈，再淡出
public class FingerCircleTip : TipActionBase
{
    private UISprite sp;

    private void Awake()
    {
        sp = gameObject.GetComponent<UISprite>();
        // The icon starts invisible, so nothing shows before the first fade-in.
        sp.alpha = 0;
    }

    protected override void MainAction()
    {
        s2 = DOTween.Sequence();
        s2.AppendCallback(() =>
        {
            // Each run starts from angle zero and alpha zero, even if an earlier run was cut off
            // mid-turn.
            gameObject.transform.localEulerAngles = Vector3.zero;
            sp.alpha = 0;
        });
        s2.Append(DOTween.ToAlpha(() => { return sp.color; }, x => { sp.color = x; }, 1, 0.2f));
        // LocalAxisAdd turns the icon by a relative -360 degrees, one clockwise circle. A tween to
        // an absolute angle equal to the start angle would not turn it at all.
        s2.Append(gameObject.transform.DOLocalRotate(new Vector3(0, 0, -360), duration, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
        s2.Append(DOTween.ToAlpha(() => { return sp.color; }, x => { sp.color = x; }, 0, 0.2f));
        s2.OnComplete(() =>
        {
            if (repeatForver)
            {
                s3 = DOTween.Sequence();
                s3.AppendInterval(restartDelay);
                s3.OnComplete(() =>
                {
                    MainAction();
                    s3 = null;
                });
            }
            else
            {
                s2.Kill();
                s2 = null;
            }
        });
        // SetLoops makes the three steps repeat tipCount times before OnComplete fires.
        s2.SetLoops(tipCount);
    }

    public void PlayFingerTip()
    {
        PlayTip();
    }

    public void StopFingerTip()
    {
        StopTip();
        // Kills any tweens on the transform or the sprite, then restores the alpha and angle that
        // Awake set.
        gameObject.transform.DOKill();
        sp.DOKill();
        sp.alpha = 0;
        gameObject.transform.localEulerAngles = Vector3.zero;
    }
}
