/*
 * Moves a UISprite finger from startPos to endPos with fade-in and fade-out, repeating the pass
 * tipCount times and, when repeatForver is set, starting again after restartDelay.
 */
using UnityEngine;
using DG.Tweening;

public class FingerMoveTip : TipActionBase
{

    public Vector3 startPos;
    public Vector3 endPos;

    private UISprite sp;

    private void Awake()
    {
        sp = gameObject.GetComponent<UISprite>();
        sp.alpha = 0;
        gameObject.transform.position = startPos;
    }

    protected override void MainAction()
    {
        s2 = DOTween.Sequence();
        s2.AppendCallback(() =>
        {
            // Each loop resets position and alpha here, so every pass starts from startPos.
            gameObject.transform.position = startPos;
            sp.alpha = 0;
        });
        s2.Append(DOTween.ToAlpha(() => { return sp.color; }, x => { sp.color = x; }, 1, 0.2f));
        s2.Append(gameObject.transform.DOMove(endPos, duration).SetEase(Ease.Linear));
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
        // The whole pass loops; with defaults (duration 0.5, tipCount 3) that is 0.9s per pass,
        // 2.7s before OnComplete.
        s2.SetLoops(tipCount);
    }

    public void PlayFingerTip()
    {
        PlayTip();
    }

    public void StopFingerTip()
    {
        StopTip();
        // Kills tweens targeting the transform or sprite, then restores the idle state: invisible
        // at startPos.
        gameObject.transform.DOKill();
        sp.DOKill();
        sp.alpha = 0;
        gameObject.transform.position = startPos;
    }

}
