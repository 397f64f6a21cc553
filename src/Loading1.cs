/*
 * A LoadingFade that plays the Animator's IntroIn or IntroOut state and, after a half-second
 * DOTween interval, invokes the optional callback; Init must run first so mAnimator is set.
 */
using UnityEngine;
using DG.Tweening;

public class Loading1 : LoadingFade
{
	Animator mAnimator;
	public override void FadeIn (ED_Void callback)
	{
		mAnimator.Play ("IntroIn");
		var seq = DOTween.Sequence ();
		seq.AppendInterval (0.5f);
		seq.AppendCallback (delegate {
			if (callback != null) {
				callback ();
			}
		});
	}

	public override void FadeOut (ED_Void callback)
	{
		mAnimator.Play ("IntroOut");
		var seq = DOTween.Sequence ();
		seq.AppendInterval (0.5f);
		seq.AppendCallback (delegate {
			if (callback != null) {
				callback ();
			}
		});
	}

	public override void Init ()
	{
		mAnimator = gameObject.GetComponent<Animator> ();
	}
}
