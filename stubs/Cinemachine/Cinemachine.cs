// Stand-in for Cinemachine (not the real package): virtual cameras, a brain that takes the shot a timeline picks, and the shot clip and mixer.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Playables;

namespace Cinemachine
{
    public class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public string Name => name;
    }

    public abstract class CinemachineComponentBase : MonoBehaviour { }

    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase { }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        // Pipeline stages live on the camera object or its children.
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => GetComponentInChildren<T>(true);
    }

    // While a timeline names a shot, the brain puts its camera where that virtual camera is.
    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineVirtualCameraBase ActiveVirtualCamera { get; private set; }

        internal void SetOverride(CinemachineVirtualCameraBase cam)
        {
            if (cam == ActiveVirtualCamera) return;
            ActiveVirtualCamera = cam;
            if (cam != null) StubEngine.Print("[cam] " + name + " " + cam.Name);
        }

        void LateUpdate()
        {
            var cam = ActiveVirtualCamera ?? FindObjectOfType<CinemachineVirtualCameraBase>(); // no shot named: the live virtual camera
            if (cam == null) return;
            transform.position = cam.transform.position;
            transform.rotation = cam.transform.rotation;
        }
    }
}

namespace Cinemachine.Timeline
{
    public class CinemachineShot : PlayableAsset
    {
        public ExposedReference<CinemachineVirtualCameraBase> VirtualCamera;

        // The shot's behaviour is the game's CinemachineShotPlayable (src/), found by name: the stand-ins are built before the scripts.
        internal static readonly Type ShotPlayable = AppDomain.CurrentDomain.GetAssemblies()
            .Select(a => a.GetType("Cinemachine.Timeline.CinemachineShotPlayable")).First(t => t != null);
        internal static readonly FieldInfo ShotCamera = ShotPlayable.GetField("VirtualCamera");

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var b = (PlayableBehaviour)Activator.CreateInstance(ShotPlayable);
            ShotCamera.SetValue(b, VirtualCamera.Resolve(graph.GetResolver()));
            return Playable.Init(new Playable(), graph, b, 0);
        }
    }

    // Gives the bound brain the camera of the heaviest active shot (the later one on a tie).
    public sealed class CinemachineMixer : PlayableBehaviour
    {
        CinemachineBrain brain;

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            brain = playerData as CinemachineBrain;
            if (brain == null) return;
            CinemachineVirtualCameraBase cam = null;
            float best = 0;
            for (int i = 0; i < playable.GetInputCount(); i++)
            {
                float w = playable.GetInputWeight(i);
                if (w > 0 && w >= best && playable.GetInput(i)?.behaviour is PlayableBehaviour s && s.GetType() == CinemachineShot.ShotPlayable
                    && CinemachineShot.ShotCamera.GetValue(s) is CinemachineVirtualCameraBase c) { best = w; cam = c; }
            }
            brain.SetOverride(cam);
        }

        public override void OnPlayableDestroy(Playable playable)
        {
            if (brain != null) brain.SetOverride(null);
        }
    }
}

namespace Cinemachine.Utility
{
    // Vector helpers the package's quaternion extensions call.
    public static class UnityVectorExtensions
    {
        public const float Epsilon = 0.0001f;

        public static bool AlmostZero(this Vector3 v) => v.sqrMagnitude < Epsilon * Epsilon;

        public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal) => vector - Vector3.Project(vector, planeNormal);

        // The angle from 'from' to 'to' about refNormal, negative when clockwise.
        public static float SignedAngle(this Vector3 from, Vector3 to, Vector3 refNormal)
        {
            float angle = Vector3.Angle(from, to);
            return Vector3.Dot(Vector3.Cross(from, to), refNormal) < 0 ? -angle : angle;
        }
    }
}
