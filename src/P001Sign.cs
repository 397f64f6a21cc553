/*
 * When hit, the sign plays a sound, disables the struck object's collider so it reacts once, and
 * shakes it if it has an Animator.
 */
using UnityEngine;

public class P001Sign : P001Obstacle
{
	public override void StartAni ()
	{
		base.StartAni ();
	}
	public override void Hit (GameObject go)
	{
		base.Hit (go);
		Common.PlaySoundEffect("P001:p001_hitsign");
		go.GetComponent<BoxCollider2D>().enabled = false;
		var anim = go.GetComponent<Animator>();
		if(anim)
			anim.Play("SignShake");
	}
}
