// Stand-in for the Unity 4 engine (UnityEngine.dll), not Unity itself: coroutines and their
// yield instructions, Invoke, and Time on the stand-in's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal Coroutines.Phase phase;
        internal int frame;
        internal float resumeAt;
        internal Func<bool> until;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
    }

    internal static class Coroutines
    {
        internal enum Phase { None, FixedUpdate, Update, EndOfFrame, Child }

        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            running.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (c.done) return;
                if (!more) { Finish(c); return; }
                object y = c.routine.Current;
                if (y is IEnumerator) y = Start(c.owner, (IEnumerator)y, null);
                c.frame = Time.frameCount;
                c.until = null;
                c.resumeAt = float.NegativeInfinity;
                if (y is Coroutine)
                {
                    Coroutine child = (Coroutine)y;
                    if (child.done) continue;
                    c.phase = Phase.Child;
                    child.waiters.Add(c);
                }
                else if (y is WaitForSeconds)
                {
                    c.phase = Phase.Update;
                    c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                }
                else if (y is WaitForFixedUpdate) c.phase = Phase.FixedUpdate;
                else if (y is WaitForEndOfFrame) c.phase = Phase.EndOfFrame;
                else if (y is AsyncOperation)
                {
                    AsyncOperation op = (AsyncOperation)y;
                    c.phase = Phase.Update;
                    c.until = () => op.isDone;
                }
                else if (y is WWW)
                {
                    WWW w = (WWW)y;
                    c.phase = Phase.Update;
                    c.until = () => w.isDone;
                }
                else c.phase = Phase.Update;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
            foreach (Coroutine w in c.waiters.ToArray())
                if (!w.done) Step(w);
        }

        internal static void Resume(Phase phase)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done || c.phase != phase) continue;
                if (phase == Phase.Update)
                {
                    if (c.frame >= Time.frameCount && c.until == null) continue;
                    if (Time.time < c.resumeAt) continue;
                    if (c.until != null && !c.until()) continue;
                }
                else if (phase == Phase.FixedUpdate && c.frame >= Time.frameCount) continue;
                Step(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.owner != (object)owner || !which(c)) continue;
                c.done = true;
                running.Remove(c);
            }
        }

        internal static void Clear() { running.Clear(); }
    }

    internal static class Invoker
    {
        class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }

        static readonly List<Entry> entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string method, float time, float repeat)
        {
            entries.Add(new Entry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            entries.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        internal static void Tick()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (!entries.Contains(e) || Time.time < e.at) continue;
                if (e.repeat > 0f) e.at += e.repeat;
                else entries.Remove(e);
                if (!e.owner.destroyed) Messages.Invoke(e.owner, e.method, null);
            }
        }

        internal static void Clear() { entries.Clear(); }
    }

    public static class Time
    {
        static float unscaledDelta;

        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            unscaledDelta = frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            // realtimeSinceStartup grows by the frame step given to Advance, not by wall-clock
            // time as in Unity, so it stays in step with the simulated frames.
            realtimeSinceStartup += frame;
            frameCount++;
        }

        internal static void LevelLoaded() { timeSinceLevelLoad = 0f; }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDelta = time = timeSinceLevelLoad = realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }
}
