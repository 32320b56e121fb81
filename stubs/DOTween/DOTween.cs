// Stand-in for DOTween (DG.Tweening): the static DOTween entry point and tween manager, plus the
// delegates and enums the game's scripts name. The engine stand-in advances every tween once a
// frame through ManualUpdateAll(Time.deltaTime).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InBack, OutBack, InOutBack }

    public interface IDOTweenInit { }

    public static class DOTween
    {
        // Tweens that run on their own; tweens inside a sequence are driven by it instead.
        internal static readonly List<Tween> tweens = new List<Tween>();

        // Nothing to set up: tweens run with safe mode on and are never recycled.
        public static IDOTweenInit Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
        {
            return null;
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            // No target, but a setter that is a script's own method (a lambda over its fields) dies
            // with that script, as safe mode would kill it once the script's objects are gone.
            return new Tweener(setter.Target as UnityEngine.Object, duration, tw =>
            {
                Vector3 start = getter(), end = tw.relative ? start + endValue : endValue;
                return a => setter(start + (end - start) * a);
            });
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        // Advances every running tween by deltaTime (scaled seconds); called once a frame.
        public static void ManualUpdateAll(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray()) t.Step(deltaTime);
        }

        public static int KillAll()
        {
            Tween[] all = tweens.ToArray();
            foreach (Tween t in all) t.Kill();
            return all.Length;
        }
    }
}
