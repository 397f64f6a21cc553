// Stand-in for the DOTween shortcut extensions (not the real library): Transform moves, scales, rotations, jumps, paths and shakes as tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Make(Transform t, float d, Action startup, Action<float> apply, Ease ease = Ease.OutQuad)
        {
            var tw = DOTween.Add(new Tweener(t, d, startup, apply));
            tw.ease = ease;
            return tw;
        }

        static Vector3 Snap(Vector3 v, bool snapping) =>
            snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = default;
            return Make(t, duration, () => from = t.position, e => t.position = Snap(Vector3.LerpUnclamped(from, endValue, e), snapping));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = default;
            return Make(t, duration, () => from = t.localPosition, e => t.localPosition = Snap(Vector3.LerpUnclamped(from, endValue, e), snapping));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return Make(t, duration, () => from = t.position.y, e =>
            {
                Vector3 p = t.position;
                p.y = from + (endValue - from) * e;
                if (snapping) p.y = Mathf.Round(p.y);
                t.position = p;
            });
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return Make(t, duration, () => from = t.localScale, e => t.localScale = Vector3.LerpUnclamped(from, endValue, e));
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, endValue, duration, mode, false);

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, endValue, duration, mode, true);

        // Fast: shortest way per axis to the end angles; the *AxisAdd modes turn by endValue from the start rotation.
        static Tweener Rotate(Transform t, Vector3 end, float duration, RotateMode mode, bool local)
        {
            Quaternion q0 = Quaternion.identity;
            Vector3 from = default, diff = default;
            return Make(t, duration, () =>
            {
                q0 = local ? t.localRotation : t.rotation;
                from = q0.eulerAngles;
                diff = new Vector3(Mathf.DeltaAngle(from.x, end.x), Mathf.DeltaAngle(from.y, end.y), Mathf.DeltaAngle(from.z, end.z));
            }, e =>
            {
                Quaternion q = mode == RotateMode.Fast ? Quaternion.Euler(from + diff * e)
                    : mode == RotateMode.LocalAxisAdd ? q0 * Quaternion.Euler(end * e)
                    : Quaternion.Euler(end * e) * q0;
                if (local) t.localRotation = q; else t.rotation = q;
            });
        }

        /// <summary>
        /// This gives one Tweener with linear ease, while DOTween's DOJump returns a Sequence.
        /// </summary>
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Jump(t, endValue, jumpPower, numJumps, duration, snapping, false);

        public static Tweener DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Jump(t, endValue, jumpPower, numJumps, duration, snapping, true);

        // Straight line to the end, with numJumps parabolic hops of height jumpPower on y.
        static Tweener Jump(Transform t, Vector3 end, float power, int jumps, float duration, bool snapping, bool local)
        {
            Vector3 from = default;
            jumps = Math.Max(1, jumps);
            return Make(t, duration, () => from = local ? t.localPosition : t.position, e =>
            {
                Vector3 p = Vector3.LerpUnclamped(from, end, e);
                float f = e >= 1f ? 0f : e * jumps - Mathf.Floor(e * jumps);
                p.y += power * 4f * f * (1f - f);
                p = Snap(p, snapping);
                if (local) t.localPosition = p; else t.position = p;
            }, Ease.Linear);
        }

        // Moves along the waypoints (starting from the current position) at an even speed.
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            var pts = new List<Vector3>();
            var len = new List<float>();
            return Make(t, duration, () =>
            {
                var nodes = new List<Vector3> { t.position };
                nodes.AddRange(path);
                pts.Add(nodes[0]);
                for (int i = 0; i + 1 < nodes.Count; i++)
                {
                    if (pathType == PathType.Linear) { pts.Add(nodes[i + 1]); continue; }
                    Vector3 p0 = nodes[Math.Max(i - 1, 0)], p1 = nodes[i], p2 = nodes[i + 1], p3 = nodes[Math.Min(i + 2, nodes.Count - 1)];
                    for (int k = 1; k <= 10; k++)
                    {
                        float u = k / 10f, u2 = u * u, u3 = u2 * u;
                        pts.Add(0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3));
                    }
                }
                len.Add(0f);
                for (int i = 1; i < pts.Count; i++) len.Add(len[i - 1] + Vector3.Distance(pts[i - 1], pts[i]));
            }, e =>
            {
                float want = Mathf.Clamp01(e) * len[len.Count - 1];
                int i = 1;
                while (i < pts.Count - 1 && len[i] < want) i++;
                if (pts.Count == 1) { t.position = pts[0]; return; }
                float seg = len[i] - len[i - 1];
                t.position = Vector3.LerpUnclamped(pts[i - 1], pts[i], seg > 0 ? (want - len[i - 1]) / seg : 1f);
            });
        }

        // Random turns around the start rotation, weaker towards the end, back to the start at the end.
        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10)
        {
            Quaternion q0 = Quaternion.identity;
            Vector3[] keys = null;
            return Make(t, duration, () =>
            {
                q0 = t.localRotation;
                int n = Math.Max(2, (int)(vibrato * duration));
                keys = new Vector3[n + 1];
                for (int i = 1; i < n; i++)
                {
                    float amp = 1f - (float)i / n;
                    keys[i] = new Vector3(UnityEngine.Random.Range(-1f, 1f) * strength.x, UnityEngine.Random.Range(-1f, 1f) * strength.y,
                        UnityEngine.Random.Range(-1f, 1f) * strength.z) * amp;
                }
            }, e =>
            {
                int n = keys.Length - 1;
                float f = Mathf.Clamp01(e) * n;
                int i = Math.Min((int)f, n - 1);
                t.localRotation = q0 * Quaternion.Euler(Vector3.LerpUnclamped(keys[i], keys[i + 1], f - i));
            }, Ease.Linear);
        }

        // Blendable tweens add only their change since the last frame, so several can act on one transform at once.
        public static Tweener DOBlendableMoveBy(this Transform t, Vector3 byValue, float duration)
        {
            float last = 0;
            return Make(t, duration, () => last = 0, e => { t.position += byValue * (e - last); last = e; });
        }

        public static Tweener DOBlendableLocalMoveBy(this Transform t, Vector3 byValue, float duration)
        {
            float last = 0;
            return Make(t, duration, () => last = 0, e => { t.localPosition += byValue * (e - last); last = e; });
        }

        public static Tweener DOBlendableRotateBy(this Transform t, Vector3 byValue, float duration)
        {
            float last = 0;
            return Make(t, duration, () => last = 0, e => { t.rotation = Quaternion.Euler(byValue * (e - last)) * t.rotation; last = e; });
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
