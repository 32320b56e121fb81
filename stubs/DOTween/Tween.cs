// Stand-in for DOTween (DG.Tweening): Tween, Tweener and Sequence, real tweens with loops
// (Restart, Yoyo, Incremental), eases, relative ends, completion and scrubbing by fullPosition.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;      // one loop, in seconds
        internal float position;      // elapsed time across loops
        internal float startTime;     // where it sits in its sequence
        internal int loops = 1;       // -1: for ever
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, started, playing = true, active = true;
        internal TweenCallback onComplete;
        internal Sequence parent;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        public float fullPosition
        {
            get { return position; }
            set { if (active) Goto(value); }
        }

        public float Duration(bool includeLoops = true)
        {
            return includeLoops ? FullDuration : duration;
        }

        public bool IsPlaying() { return active && playing; }
        public void Pause() { playing = false; }
        public void Play() { playing = true; }

        public void Kill()
        {
            active = false;
            DOTween.tweens.Remove(this);
        }

        // Jumps to the end and ends the tween; a tween looping for ever, or one inside a
        // sequence, is left alone.
        public void Complete()
        {
            if (!active || parent != null || loops < 0) return;
            Goto(FullDuration);
            Finish();
        }

        void Finish()
        {
            Kill();
            if (onComplete != null) onComplete();
        }

        internal void Step(float deltaTime)
        {
            if (!active) return;
            if (TargetGone) { Kill(); return; }
            if (!playing) return;
            try { Goto(position + deltaTime); }
            catch (Exception e)
            {
                // Safe mode: a failing tween is killed, the frame goes on.
                Debug.Log("DOTween: tween killed after an error: " + e.Message);
                Kill();
                return;
            }
            if (position >= FullDuration) Finish();
        }

        // Moves to a time across loops and applies the value there; start values are taken the
        // first time this happens.
        internal void Goto(float to)
        {
            if (!started) { started = true; Startup(); }
            position = Math.Clamp(to, 0f, FullDuration);
            int loop;
            float p;
            if (duration <= 0f) { loop = loops < 0 ? 0 : loops - 1; p = 0f; }
            else
            {
                loop = (int)Math.Floor(position / duration);
                p = position - loop * duration;
                if (loops > 0 && loop >= loops) { loop = loops - 1; p = duration; }
            }
            Evaluate(p, loop);
        }

        internal virtual void Startup() { }
        internal abstract void Evaluate(float p, int loop);
        internal virtual bool TargetGone { get { return false; } }

        internal static float EaseValue(Ease ease, float f)
        {
            const float c1 = 1.70158f, c2 = c1 * 1.525f;
            switch (ease)
            {
                case Ease.Linear: return f;
                case Ease.InSine: return 1f - MathF.Cos(f * MathF.PI / 2f);
                case Ease.OutSine: return MathF.Sin(f * MathF.PI / 2f);
                case Ease.InOutSine: return (1f - MathF.Cos(f * MathF.PI)) / 2f;
                case Ease.InQuad: return f * f;
                case Ease.InOutQuad: return f < 0.5f ? 2f * f * f : 1f - 2f * (1f - f) * (1f - f);
                case Ease.InBack: return f * f * ((c1 + 1f) * f - c1);
                case Ease.OutBack: f -= 1f; return f * f * ((c1 + 1f) * f + c1) + 1f;
                case Ease.InOutBack:
                    f *= 2f;
                    if (f < 1f) return f * f * ((c2 + 1f) * f - c2) / 2f;
                    f -= 2f;
                    return (f * f * ((c2 + 1f) * f + c2) + 2f) / 2f;
                default: return f * (2f - f); // OutQuad, the default ease
            }
        }
    }

    // Animates one value from its start to its end. The setup function takes the start values
    // (when the tween first updates) and returns what applies an amount: 0 is the start, 1 the end.
    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly bool hasTarget;
        readonly Func<Tweener, Action<float>> setup;
        Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Func<Tweener, Action<float>> setup)
        {
            this.target = target;
            hasTarget = (object)target != null;
            this.duration = duration;
            this.setup = setup;
            DOTween.tweens.Add(this);
        }

        internal override bool TargetGone { get { return hasTarget && target == null; } }

        internal override void Startup() { apply = setup(this); }

        internal override void Evaluate(float p, int loop)
        {
            float f = duration > 0f ? p / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1f - f;
            float e = EaseValue(ease, f);
            apply(loopType == LoopType.Incremental ? loop + e : e);
        }
    }

    // A timeline of tweens; each child's start values are taken when the sequence first reaches it.
    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>(); // by start time
        float lastStart, time;
        int lastLoop;

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.tweens.Add(this);
        }

        public Sequence Append(Tween t) { lastStart = duration; return Add(duration, t); }
        public Sequence Join(Tween t) { return Add(lastStart, t); }
        public Sequence Insert(float atPosition, Tween t) { return Add(atPosition, t); }

        public Sequence AppendInterval(float interval)
        {
            lastStart = duration;
            duration += interval;
            return this;
        }

        Sequence Add(float at, Tween t)
        {
            if (t == null || started || t.parent != null || t == this) return this;
            DOTween.tweens.Remove(t);
            t.parent = this;
            t.startTime = at;
            int i = children.Count;
            while (i > 0 && children[i - 1].startTime > at) i--;
            children.Insert(i, t);
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        internal override bool TargetGone { get { return children.Exists(c => c.TargetGone); } }

        internal override void Evaluate(float p, int loop)
        {
            if (loop != lastLoop && loopType != LoopType.Yoyo)
            {
                // A new Restart loop: play out the loop that was left, then rewind (or the
                // reverse when going back).
                bool forward = loop > lastLoop;
                MoveTo(forward ? duration : 0f);
                MoveTo(forward ? 0f : duration);
            }
            lastLoop = loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = duration - p;
            if (duration > 0f) p = duration * EaseValue(ease, p / duration);
            MoveTo(p);
        }

        // Updates the children whose time span the move from the last time to this one crosses,
        // in the order of the move so that the last one reached sets a shared value.
        void MoveTo(float to)
        {
            float from = time;
            time = to;
            bool forward = to >= from;
            for (int n = 0; n < children.Count; n++)
            {
                Tween c = children[forward ? n : children.Count - 1 - n];
                float start = c.startTime, end = start + c.FullDuration;
                if (c.active && (forward ? start <= to && end >= from : c.started && start <= from && end >= to))
                    c.Goto(to - start);
            }
        }
    }
}
