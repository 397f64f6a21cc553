/*
 * A LoadingFade that plays the Animator's IntroIn or IntroOut state and invokes the optional
 * callback after a DOTween interval. Awake replaces the sprite on the "icon" child, and two public
 * methods play the door sounds. Init must run before either fade so mAnimator is set.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Loading2 : LoadingFade
{

	Animator mAnimator;
    private void Awake()
    {
        var imgIcon = CandyUtils.FindGameObject(gameObject, "icon").GetComponent<SpriteRenderer>();
        var spriteIcon = CandyUtils.GetSprite("p013_sign");
        // If the sprite lookup returns null, the icon keeps its existing sprite and rotation.
        if (spriteIcon != null)
        {
            imgIcon.sprite = spriteIcon;
            imgIcon.transform.eulerAngles = Vector3.zero;
        }
    }
    public override void FadeIn (ED_Void callback)
	{
		mAnimator.Play ("IntroIn");
		var seq = DOTween.Sequence ();
		// FadeIn waits one second here, while FadeOut waits only half a second.
		seq.AppendInterval (1.0f);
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



	public void PlayCloseDoorSound()
	{
		Common.PlaySoundEffect("Common:loading");
	}
	public void PlayOpenDoorSound()
	{
		Common.PlaySoundEffect("Common:loading1");
	}
}
