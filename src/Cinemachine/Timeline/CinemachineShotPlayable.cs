/*
 * Runtime behaviour that holds the virtual camera for one shot clip.
 */
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

namespace Cinemachine.Timeline
{
    internal sealed class CinemachineShotPlayable : PlayableBehaviour
    {
        public CinemachineVirtualCameraBase VirtualCamera;
    }
}
