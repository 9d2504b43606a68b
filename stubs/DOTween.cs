// Stand-in for DOTween (DG.Tweening): sequences and transform tweens, advanced each frame by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only these eleven ease types exist here; DOTween's Ease also has Quart, Quint, Expo, Circ,
    /// Elastic, Back, Bounce and Flash types.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        static readonly List<Tween> running = new List<Tween>();

        static DOTween()
        {
            EngineHost.LateTick += Update;
            EngineHost.Cleared += () => { foreach (Tween t in running) t.active = false; running.Clear(); defaultEaseType = Ease.OutQuad; };
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static T Add<T>(T t) where T : Tween { running.Add(t); return t; }
        internal static void Remove(Tween t) { running.Remove(t); }

        static void Update()
        {
            foreach (Tween t in running.ToArray())
            {
                if (!t.active) continue;
                if (t.Dead() || t.Step(Time.deltaTime) >= 0) t.Kill();
            }
        }

        internal static float Eval(Ease e, float k)
        {
            const float P = Mathf.PI;
            switch (e)
            {
                case Ease.InSine: return 1 - Mathf.Cos(k * P / 2);
                case Ease.OutSine: return Mathf.Sin(k * P / 2);
                case Ease.InOutSine: return (1 - Mathf.Cos(k * P)) / 2;
                case Ease.InQuad: return k * k;
                case Ease.OutQuad: return k * (2 - k);
                case Ease.InOutQuad: return k < 0.5f ? 2 * k * k : 1 - 2 * (1 - k) * (1 - k);
                case Ease.InCubic: return k * k * k;
                case Ease.OutCubic: return 1 - (1 - k) * (1 - k) * (1 - k);
                case Ease.InOutCubic: return k < 0.5f ? 4 * k * k * k : 1 - 4 * (1 - k) * (1 - k) * (1 - k);
                default: return k;
            }
        }
    }

    public abstract class Tween
    {
        internal bool active = true;
        internal Ease ease = DOTween.defaultEaseType;
        int loops = 1, loopsDone;

        public Tween SetEase(Ease e) { ease = e; return this; }
        /// <summary>
        /// Only the count is taken; DOTween's SetLoops also accepts a LoopType such as Yoyo,
        /// whereas every loop here restarts from the beginning.
        /// </summary>
        public Tween SetLoops(int count) { loops = count; return this; }
        public bool IsActive() { return active; }
        /// <summary>
        /// Kill has no complete flag here; DOTween's Kill(true) first sends the tween to its end
        /// state.
        /// </summary>
        public void Kill() { active = false; DOTween.Remove(this); }

        // Runs one pass by dt; returns the time left over when the pass ends, else -1.
        internal abstract float Run(float dt);
        internal virtual void Rewind() { loopsDone = 0; }
        internal abstract bool Dead();

        // Runs by dt with loops; returns the time left over once every loop is done, else -1.
        internal float Step(float dt)
        {
            while (true)
            {
                float left = Run(dt);
                if (left < 0) return -1;
                if (loops >= 0 && ++loopsDone >= loops) return left;
                int done = loopsDone;
                Rewind();
                loopsDone = done;
                if (left >= dt) return -1; // the pass took no time: go on next frame
                dt = left;
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Transform target;
        readonly float duration;
        readonly Action begin;
        readonly Action<float> apply;
        bool started;
        float elapsed;

        internal Tweener(Transform target, float duration, Action begin, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.begin = begin; this.apply = apply;
        }

        internal override bool Dead() { return target == null; }
        internal override void Rewind() { base.Rewind(); elapsed = 0; }

        internal override float Run(float dt)
        {
            if (!started) { started = true; begin(); }
            elapsed += dt;
            float k = duration <= 0 ? 1 : Mathf.Min(elapsed / duration, 1);
            apply(k);
            return elapsed >= duration ? elapsed - duration : -1;
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> legs = new List<Tween>();
        int index;

        internal Sequence() { }

        public Sequence Append(Tween t) { DOTween.Remove(t); legs.Add(t); return this; }

        internal override bool Dead() { return index < legs.Count && legs[index].Dead(); }

        internal override void Rewind()
        {
            base.Rewind();
            index = 0;
            foreach (Tween t in legs) t.Rewind();
        }

        internal override float Run(float dt)
        {
            while (index < legs.Count)
            {
                dt = legs[index].Step(dt);
                if (dt < 0) return -1;
                index++;
            }
            return dt;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 to, float duration)
        {
            Vector3 from = Vector3.zero;
            Tweener tw = null;
            tw = new Tweener(t, duration, () => from = t.position,
                k => t.position = from + (to - from) * DOTween.Eval(tw.ease, k));
            return DOTween.Add(tw);
        }

        public static Tweener DOMoveX(this Transform t, float to, float duration)
        {
            float from = 0;
            Tweener tw = null;
            tw = new Tweener(t, duration, () => from = t.position.x, k =>
            {
                Vector3 p = t.position;
                p.x = from + (to - from) * DOTween.Eval(tw.ease, k);
                t.position = p;
            });
            return DOTween.Add(tw);
        }

        // Shakes the local rotation along `strength` (degrees), `vibrato` swings a second, back to the start at the end.
        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            // The randomness argument is ignored and the shake is a fixed sine along strength,
            // whereas DOTween's shake picks random directions within randomness degrees.
            Quaternion from = Quaternion.identity;
            return DOTween.Add(new Tweener(t, duration, () => from = t.localRotation, k =>
            {
                float s = k >= 1 ? 0 : Mathf.Sin(2 * Mathf.PI * vibrato * duration * k) * (fadeOut ? 1 - k : 1);
                t.localRotation = from * Quaternion.Euler(strength * s);
            }));
        }
    }
}
