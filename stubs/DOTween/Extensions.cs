// Stand-in for DOTween (DG.Tweening): the Transform shortcuts (DOMove, DOMoveX/Y/Z, DORotate,
// DOScaleY) and the chained settings (SetRelative, SetLoops, SetEase, OnComplete).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Unlike DOTween, whose DOMove also takes an optional snapping flag, this stub accepts
        /// only the end value and the duration.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, tw =>
            {
                Vector3 start = target.position, end = tw.relative ? start + endValue : endValue;
                return a => target.position = start + (end - start) * a;
            });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) { return Axis(target, 0, endValue, duration, false); }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) { return Axis(target, 1, endValue, duration, false); }
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration) { return Axis(target, 2, endValue, duration, false); }
        public static Tweener DOScaleY(this Transform target, float endValue, float duration) { return Axis(target, 1, endValue, duration, true); }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, tw =>
            {
                if (mode == RotateMode.LocalAxisAdd)
                {
                    Quaternion local = target.localRotation;
                    return a => target.localRotation = local * Quaternion.Euler(endValue * a);
                }
                if (mode == RotateMode.WorldAxisAdd)
                {
                    Quaternion world = target.rotation;
                    return a => target.rotation = Quaternion.Euler(endValue * a) * world;
                }
                if (mode == RotateMode.FastBeyond360)
                {
                    Vector3 euler = target.eulerAngles, endEuler = tw.relative ? euler + endValue : endValue;
                    return a => target.eulerAngles = euler + (endEuler - euler) * a;
                }
                Quaternion start = target.rotation;
                Quaternion end = tw.relative ? start * Quaternion.Euler(endValue) : Quaternion.Euler(endValue);
                return a => target.rotation = Quaternion.SlerpUnclamped(start, end, a);
            });
        }

        // One axis of the position (or of the local scale); the other axes are read when it sets.
        static Tweener Axis(Transform target, int axis, float endValue, float duration, bool scale)
        {
            return new Tweener(target, duration, tw =>
            {
                float start = Get(scale ? target.localScale : target.position, axis);
                float end = tw.relative ? start + endValue : endValue;
                return a =>
                {
                    float v = start + (end - start) * a;
                    if (scale) target.localScale = With(target.localScale, axis, v);
                    else target.position = With(target.position, axis, v);
                };
            });
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        static Vector3 With(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
            return v;
        }
    }

    public static class TweenSettingsExtensions
    {
        // The end becomes start + end, the start being taken when the tween starts.
        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (t != null && !t.started) t.relative = true;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t != null && !t.started && t.parent == null)
            {
                t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }
}
