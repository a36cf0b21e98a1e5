// Stand-in for UnityEngine.YieldInstruction, Coroutine, WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame, WaitUntil, WaitWhile and CustomYieldInstruction (Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Routine, Operation }

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal int readyFrame;
        internal double until;
        internal Coroutine waitRoutine;
        internal AsyncOperation waitOperation;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double waitUntil = -1;

        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (waitUntil < 0)
                    waitUntil = Time.realtimeValue + waitTime;
                bool wait = Time.realtimeValue < waitUntil - 1e-6;
                if (!wait)
                    waitUntil = -1;
                return wait;
            }
        }

        public override void Reset()
        {
            waitUntil = -1;
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return predicate(); }
        }
    }

    // Runs coroutines on the frame loop.
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        static bool inEndOfFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (owner.isDestroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            c.methodName = methodName;
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c, true);
                    return;
                }
                if (c.done)
                    return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        Finish(c, true);
                        return;
                    }
                    continue;
                }
                if (SetWait(c, top.Current))
                    return;
            }
        }

        // Records what the coroutine waits for; false when it goes on at once.
        static bool SetWait(Coroutine c, object yielded)
        {
            c.wait = Coroutine.Wait.NextFrame;
            c.readyFrame = Time.frameCount + 1;
            c.waitRoutine = null;
            c.waitOperation = null;
            if (yielded == null)
                return true;
            if (yielded is WaitForEndOfFrame)
            {
                c.wait = Coroutine.Wait.EndOfFrame;
                c.readyFrame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                return true;
            }
            WaitForSeconds seconds = yielded as WaitForSeconds;
            if (seconds != null)
            {
                c.wait = Coroutine.Wait.Seconds;
                c.until = Time.timeValue + seconds.seconds;
                return true;
            }
            Coroutine other = yielded as Coroutine;
            if (other != null)
            {
                if (other.done)
                    return false;
                c.wait = Coroutine.Wait.Routine;
                c.waitRoutine = other;
                return true;
            }
            AsyncOperation operation = yielded as AsyncOperation;
            if (operation != null)
            {
                c.wait = Coroutine.Wait.Operation;
                c.waitOperation = operation;
                return true;
            }
            IEnumerator nested = yielded as IEnumerator;
            if (nested != null)
            {
                c.stack.Push(nested);
                return false;
            }
            return true;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.done)
                return false;
            if (endOfFrame)
                return c.wait == Coroutine.Wait.EndOfFrame && Time.frameCount >= c.readyFrame;
            if (c.wait == Coroutine.Wait.EndOfFrame || Time.frameCount < c.readyFrame)
                return false;
            switch (c.wait)
            {
                case Coroutine.Wait.Seconds:
                    return Time.timeValue >= c.until - 1e-6;
                case Coroutine.Wait.Routine:
                    return c.waitRoutine.done;
                case Coroutine.Wait.Operation:
                    return c.waitOperation.isDone;
                default:
                    return true;
            }
        }

        static void Finish(Coroutine c, bool completed)
        {
            if (c.done)
                return;
            c.done = true;
            c.stack.Clear();
            if (!completed)
                return;
            foreach (Coroutine waiter in running.ToArray())
            {
                if (!waiter.done && waiter.wait == Coroutine.Wait.Routine && waiter.waitRoutine == c)
                    Advance(waiter);
            }
        }

        internal static void RunPhase(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            try
            {
                foreach (Coroutine c in running.ToArray())
                {
                    if (Ready(c, endOfFrame))
                        Advance(c);
                }
            }
            finally
            {
                inEndOfFrame = false;
            }
            running.RemoveAll(c => c.done);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.owner == owner && c.routine == routine)
                    Finish(c, false);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.owner, owner))
                Finish(routine, false);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (ReferenceEquals(c.owner, owner) && c.methodName == methodName)
                    Finish(c, false);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (ReferenceEquals(c.owner, owner))
                    Finish(c, false);
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine c in running)
            {
                c.done = true;
                c.stack.Clear();
            }
            running.Clear();
        }
    }

    // Invoke and InvokeRepeating on the frame loop.
    internal static class Invokes
    {
        sealed class Entry
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double due;
            internal float repeatRate;
            internal bool cancelled;
        }

        static readonly List<Entry> entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            if (Messages.FindMethod(owner.GetType(), methodName, null) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Entry e = new Entry();
            e.owner = owner;
            e.methodName = methodName;
            e.due = Time.timeValue + Math.Max(0f, time);
            e.repeatRate = repeatRate;
            entries.Add(e);
        }

        internal static void Cancel(MonoBehaviour owner, string methodName)
        {
            foreach (Entry e in entries)
            {
                if (ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName))
                    e.cancelled = true;
            }
            entries.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            foreach (Entry e in entries)
            {
                if (!e.cancelled && ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName))
                    return true;
            }
            return false;
        }

        internal static void RunPhase()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (e.cancelled)
                    continue;
                if (e.owner.isDestroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (Time.timeValue < e.due - 1e-6)
                    continue;
                if (e.repeatRate > 0f)
                    e.due += e.repeatRate;
                else
                    e.cancelled = true;
                System.Reflection.MethodInfo m = Messages.FindMethod(e.owner.GetType(), e.methodName, null);
                if (m != null)
                    Messages.Invoke(e.owner, m, m.GetParameters().Length == 1 ? new object[] { null } : null);
            }
            entries.RemoveAll(e => e.cancelled);
        }

        internal static void Clear()
        {
            entries.Clear();
        }
    }
}
