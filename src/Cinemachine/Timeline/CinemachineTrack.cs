/*
 * Timeline track bound to a CinemachineBrain and holding only CinemachineShot clips. When the
 * playable graph is built, each clip's label is set to the name of the camera it resolves to. A
 * CinemachineMixer script playable is then returned with one input per clip, and the clips'
 * playables feed into it.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Cinemachine.Timeline
{
    [System.Serializable]
    [TrackColor(0.53f, 0.0f, 0.08f)]
    [TrackClipType(typeof(CinemachineShot))]
    [TrackBindingType(typeof(CinemachineBrain))]
    [TrackMediaType(TimelineAsset.MediaType.Script)]
    public class CinemachineTrack : TrackAsset
    {
        // Creates the runtime objects (Playables) that will be used to execute the track at runtime.
        // A ScriptPlayable shuttle and a mixer are used during the execution process.
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            // update the clip names to match camera names
            foreach (TimelineClip timelineClip in GetClips())
            {
                // A direct cast is used because TrackClipType limits this track to CinemachineShot
                // clips.
                CinemachineShot shot = (CinemachineShot)timelineClip.asset;
                // The exposed camera reference is resolved through the graph's resolver; a clip
                // whose camera does not resolve keeps its current label.
                CinemachineVirtualCameraBase theCamera = shot.VirtualCamera.Resolve(graph.GetResolver());
                if (theCamera != null)
                    timelineClip.displayName = theCamera.Name;
            }

            // The mixer is created with no inputs and then given inputCount, one port for each
            // clip.
            var scriptPlayable = ScriptPlayable<CinemachineMixer>.Create(graph, 0);
            scriptPlayable.SetInputCount(inputCount);

            return scriptPlayable;
        }
    }
}
