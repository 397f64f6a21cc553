/*
 * Camera rotation helpers built on Unity quaternions. One blends two orientations while keeping a
 * chosen up direction. Another splits the turn toward a target into heading and pitch, and a third
 * applies such a pair back to an orientation. GetCameraRotationToTarget and ApplyCameraRotation
 * share the Vector2 layout (x = pitch, y = heading), so one's output can be fed straight into the
 * other.
 */
using UnityEngine;

namespace Cinemachine.Utility
{
    public static class UnityQuaternionExtensions
    {
        /// <summary>
        /// Spherically interpolates between 2 quaternions with constant up.
        /// If up is Vector3.up, the result matches that of Unity's Slerp function.
        /// </summary>
        /// <param name="qA">First end point.</param>
        /// <param name="qB">Second end point.</param>
        /// <param name="t">Interpolant.</param>
        /// <param name="up">Unit vector giving the up direction, which will remain constant
        /// during the interpolation</param>
        /// <returns>Interpolated value.</returns>
        public static Quaternion SlerpWithReferenceUp(Quaternion qA, Quaternion qB, float t, Vector3 up)
        {
            // Each rotation's forward vector is flattened onto the plane perpendicular to up,
            // which gives its horizontal heading.
            Vector3 dirA = (qA * Vector3.forward).ProjectOntoPlane(up);
            Vector3 dirB = (qB * Vector3.forward).ProjectOntoPlane(up);
            // If either forward points along up, there is no horizontal heading to measure
            // against, so a plain Slerp is used.
            if (dirA.AlmostZero() || dirB.AlmostZero())
                return Quaternion.Slerp(qA, qB, t); // can't do reference

            // q0 is a frame whose forward is A's flattened heading and whose up is the reference
            // up, so Euler yaw taken in this frame is a turn about that up.
            var q0 = Quaternion.LookRotation(dirA, up);
            var q1 = Quaternion.Inverse(q0) * qA;
            var q2 = Quaternion.Inverse(q0) * qB;
            // The angles are taken relative to q0, so A's yaw starts near zero and lerping each
            // Euler component leaves roll about up unchanged.
            var p = q1.eulerAngles;
            var q = q2.eulerAngles;
            // LerpAngle takes the short way around the wrap: LerpAngle(350, 10, 0.5) steps +20
            // degrees from 350 by half, giving 360, which is 0 and not 180.
            return q0 * Quaternion.Euler(
                    Mathf.LerpAngle(p.x, q.x, t),
                    Mathf.LerpAngle(p.y, q.y, t),
                    Mathf.LerpAngle(p.z, q.z, t));
        }

        /// <summary>
        /// The quaternion is treated as a 4D vector and divided by its length; a near-zero input
        /// comes back as all zeros from Vector4.normalized.
        /// </summary>
        public static Quaternion Normalized(this Quaternion q)
        {
            Vector4 v = new Vector4(q.x, q.y, q.z, q.w).normalized;
            return new Quaternion(v.x, v.y, v.z, v.w);
        }

        /// <summary>
        /// Utility to calculate the heading and pitch to point the camera at a given target direction
        /// from the current orientation.  Heading applies to the orient.up axis.  Pitch applies
        /// after applying Heading.
        /// </summary>
        /// <param name="orient">The current orientation of the camera.</param>
        /// <param name="lookAtDir">The direcion to point at, in world space.</param>
        /// <param name="worldUp">The worldspace Up vector.  This controls how heading
        /// is calculated.  The result will have 0 roll relative to this worldUp.</param>
        /// <returns>The rotation from orient needed to align the camera with lookAt
        /// vector.  Will contain heading (applied to orient.up), pitch (applied after
        /// heading, and zero roll.</returns>
        public static Vector2 GetCameraRotationToTarget(
            this Quaternion orient, Vector3 lookAtDir, Vector3 worldUp)
        {
            // A zero look direction has no angle to aim at, so no rotation is returned.
            if (lookAtDir.AlmostZero())
                return Vector2.zero;
            // Working in camera space makes the camera's forward (0,0,1) and its right (1,0,0), so
            // the angles are relative to the current orientation.
            Quaternion toCam = Quaternion.Inverse(orient);
            Vector3 dir = toCam * worldUp;              // rotate worldUp into camspace
            lookAtDir = toCam * lookAtDir;      // rotate target into camspace

            float heading = 0;          // rotation around the local Y (UP) axis
            // The target's horizontal part relative to up; when the target lies along up this is
            // zero and heading stays 0.
            Vector3 targetDirH = lookAtDir.ProjectOntoPlane(dir);
            if (!targetDirH.AlmostZero())
            {
                // Flatten onto the plane normal to up.  This gives
                // the heading.
                Vector3 dirH = (Vector3.forward).ProjectOntoPlane(dir);
                // The camera's forward lies along up, so the down or up axis is flattened instead
                // to get a horizontal reference for heading.
                if (dirH.AlmostZero())
                {
                    if (Vector3.Dot(dirH, dir) > 0)
                        dirH = Vector3.down.ProjectOntoPlane(dir);
                    else
                        dirH = Vector3.up.ProjectOntoPlane(dir);
                }
                heading = dirH.SignedAngle(targetDirH, dir);
            }
            Quaternion headingRot = Quaternion.AngleAxis(heading, dir);

            // Get the pitch rotation
            Vector3 newFwd = headingRot * Vector3.forward;
            // Pitch is measured about the right axis after the heading turn, from the turned
            // forward to the full target direction.
            float pitch = newFwd.SignedAngle(lookAtDir, headingRot * Vector3.right);
            return new Vector2(pitch, heading);
        }

        /// <summary>
        /// Apply heading and pitch to a camera orientation
        /// </summary>
        /// <param name="orient">The current camera orientation</param>
        /// <param name="rot">The heading (applied to reference up) and pitch (applied
        /// after heading) to apply to the orientation</param>
        /// <param name="worldUp">The world space up vector.  This determines the effect
        /// of the applied heading and pitch.</param>
        public static Quaternion ApplyCameraRotation(
            this Quaternion orient, Vector2 rot, Vector3 worldUp)
        {
            // Pitch multiplies on the right, so it acts about the camera's own right axis.
            Quaternion pitchRot = Quaternion.AngleAxis(rot.x, Vector3.right);
            // Heading multiplies on the left, about world up, so it does not tilt with pitch; this
            // matches the order in which GetCameraRotationToTarget measures the two angles.
            return Quaternion.AngleAxis(rot.y, worldUp) * orient * pitchRot;
        }


    }
}
