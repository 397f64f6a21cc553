/*
 * When the animator enters this state and the ghost shield child is active, plays its break
 * animation once at half speed and spawns a break particle at the shield.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class DamageShield : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var ghostShield = animator.transform.Find("shieldFollower/ghostshield");
        if (ghostShield.gameObject.activeSelf == false)
            return ;

        var skeleton = ghostShield.GetComponent<SkeletonAnimation>();
        var state = skeleton.state;
        // Track 0 with loop false replaces the current animation and plays once.
        TrackEntry entry = state.SetAnimation(0, "aniShieldBroke", false);
        entry.TimeScale = 0.5f;
        var particle = CandyUtils.ShowParticles("Particles/p004_shieldBreak", ghostShield.root.gameObject);
        // Moves the particle onto the shield's world position.
        particle.transform.position = ghostShield.transform.position;
    }
}
