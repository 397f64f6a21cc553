/*
 * Fades the child UIWidget named "Widget" in or out over 0.6 seconds by tweening its alpha, then
 * calls the callback when the tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingFade01 : LoadingFade
{
    protected UIWidget mWidget;

    public override void Init()
    {
        mWidget = WJUtils.FindComponent<UIWidget>(gameObject, "Widget");
        // Starting fully transparent lets FadeIn cover the screen from nothing.
        mWidget.alpha = 0;
    }

    public override void FadeIn(ED_Void callback)
    {
        DOTween.To(delegate() { return mWidget.alpha; }, delegate(float a) { mWidget.alpha = a; }, 1, 0.6f).OnComplete(delegate()
        {
            if (callback != null)
                callback();
        });
    }

    public override void FadeOut(ED_Void callback)
    {
        DOTween.To(delegate() { return mWidget.alpha; }, delegate(float a) { mWidget.alpha = a; }, 0, 0.6f).OnComplete(delegate()
        {
            if (callback != null)
                callback();
        });
    }
}
