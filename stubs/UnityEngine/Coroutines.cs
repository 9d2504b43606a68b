// Stand-in for Unity's API (coroutines and yield instructions): written for this project from its callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Waits t seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Yielding it waits until that coroutine ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string method;
        internal bool done;
        internal object waitFor;
        internal double until;
        internal int frame;
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        static bool CanRun(MonoBehaviour m) =>
            !m.destroyed && !m.dying && !m.owner.destroyed && !m.owner.dying && m.owner.inScene && m.owner.activeSelf;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { routine = routine, owner = owner, method = method };
            if (routine == null) { c.done = true; return c; }
            if (!CanRun(owner))
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            running.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            // An exception ends the coroutine and is rethrown to the caller, so one thrown inside
            // Run leaves the remaining coroutines unstepped for that frame; Unity logs it and goes
            // on with the others.
            try { more = c.routine.MoveNext(); }
            catch { c.done = true; throw; }
            if (!more) { c.done = true; return; }
            c.waitFor = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.waitFor is WaitForSeconds w) c.until = Time.scaled + w.seconds;
        }

        // null, a number or anything else waits one frame; a nested IEnumerator is not run.
        static bool Ready(Coroutine c)
        {
            if (Time.frameCount <= c.frame) return false;
            switch (c.waitFor)
            {
                case WaitForSeconds _: return Time.scaled >= c.until - 1e-6;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        /// <summary>One step for each coroutine whose wait is over (after Update).</summary>
        internal static void Run()
        {
            foreach (var c in running.ToArray())
            {
                if (c.done) continue;
                if (!CanRun(c.owner)) { c.done = true; continue; }
                if (Ready(c)) Step(c);
            }
            running.RemoveAll(c => c.done);
        }

        internal static void Stop(MonoBehaviour owner, string method)
        {
            foreach (var c in running)
                if (ReferenceEquals(c.owner, owner) && (method == null || c.method == method)) c.done = true;
        }

        internal static void StopObject(GameObject g)
        {
            foreach (var c in running) if (ReferenceEquals(c.owner.owner, g)) c.done = true;
        }

        internal static void Clear()
        {
            foreach (var c in running) c.done = true;
            running.Clear();
        }
    }
}
