/*
 * Shows a Spine finger at a click point that fades in, holds, fades out, and either repeats after
 * restartDelay or hides itself.
 */
using UnityEngine;
using DG.Tweening;
using Spine;
using Spine.Unity;

public class FingerClickTip : TipActionBase
{

    public Vector3 clickPos;

    private Vector3 fingerOffset;

    private SkeletonAnimation fingerSk;

    // 是否手指偏移
    public bool isOffsetToFinger = true;

    private void Awake()
    {
        // Added to clickPos when isOffsetToFinger is set, so the finger sits slightly right of and
        // below the target.
        fingerOffset = new Vector3(0.12f, -0.12f, 0);
        fingerSk = gameObject.GetComponent<SkeletonAnimation>();
    }

    // Use this for initialization
    void Start()
    {
        // Starts transparent and inactive, so nothing shows until MainAction runs.
        fingerSk.skeleton.A = 0;
        gameObject.SetActive(false);
    }

    protected override void MainAction()
    {
        s2 = DOTween.Sequence();
        s2.AppendCallback(() =>
        {
            gameObject.transform.position = clickPos + (isOffsetToFinger ? fingerOffset : Vector3.zero);
            gameObject.SetActive(true);
            fingerSk.skeleton.A = 0;
        });
        // One pass is a 0.2s fade in, 2s hold and 0.2s fade out, 2.4s in total; with the default
        // restartDelay of 3 it restarts every 5.4s.
        s2.Append(DOTween.To(() => { return fingerSk.skeleton.A; }, x => { fingerSk.skeleton.A = x; }, 1, 0.2f));
        s2.AppendInterval(2);
        s2.Append(DOTween.To(() => { return fingerSk.skeleton.A; }, x => { fingerSk.skeleton.A = x; }, 0, 0.2f));
        s2.OnComplete(() =>
        {
            if (repeatForver)
            {
                // Waits restartDelay, then reruns MainAction, which builds a fresh s2.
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
                gameObject.SetActive(false);
            }
        });
    }

    public void PlayClickTip()
    {
        PlayTip();
    }

    public void StopClickTip()
    {
        StopTip();
        // StopTip only kills sequences, so the alpha reset and deactivation hide a finger caught
        // mid-fade.
        fingerSk.skeleton.A = 0;
        gameObject.SetActive(false);
    }

}
