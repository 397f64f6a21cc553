/*
 * Keeps a Spine character cycling through short one-shot animations on track 0, choosing the next
 * clip each time the current one finishes; aniThink and aniSpecial always lead back to aniIdle.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class P101TrainingCandy : MonoBehaviour 
{
    SkeletonAnimation mCandySk;

    void Start()
    {
        mCandySk = gameObject.GetComponent<SkeletonAnimation>();
        mCandySk.state.Complete += OnCandyComplete;
    }

    void OnCandyComplete(TrackEntry trackEntry)
    {
        if(trackEntry.Animation.Name == "aniThink" || trackEntry.Animation.Name == "aniSpecial")
        {
            mCandySk.state.SetAnimation(0, "aniIdle", false);
        }

        if(trackEntry.Animation.Name == "aniIdle")
        {
            // Roll 0-99: 0-49 repeats aniIdle (50%), 50-74 plays aniThink (25%), 75-99 plays
            // aniSpecial (25%); every clip is set non-looping, so Complete fires again and the
            // cycle continues.
            int v = Random.Range(0, 100);
            if(v < 50)
            {
                mCandySk.state.SetAnimation(0, "aniIdle", false);
            }
            else if(v < 75)
            {
                mCandySk.state.SetAnimation(0, "aniThink", false);
            }
            else
            {
                mCandySk.state.SetAnimation(0, "aniSpecial", false);
            }
        }
    }
}
