// Stand-in for the Unity engine's player loop: runs one frame at a time (Unity engine).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;

        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static bool inStep;
        static double fixedTime;

        // Queues an action to run at the start of the next frame; safe from any thread.
        public static void Post(Action action)
        {
            if (action != null)
                posted.Enqueue(action);
        }

        // Runs one frame.
        public static void Step()
        {
            if (inStep)
                return;
            inStep = true;
            try
            {
                Time.Advance();
                Input.BeginFrame();
                RunPosted();
                RunStart();
                RunFixedSteps();
                RunMessage(Messages.Kind.Update);
                Invokes.RunPhase();
                Coroutines.RunPhase(false);
                RunMessage(Messages.Kind.LateUpdate);
                Coroutines.RunPhase(true);
                RunDestroyQueue();
                SceneRegistry.Compact();
            }
            finally
            {
                inStep = false;
            }
        }

        // Destroys every scene object and clears all engine state.
        public static void Reset()
        {
            foreach (GameObject root in SceneRegistry.Roots())
            {
                try
                {
                    Lifecycle.DestroyNow(root);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            SceneRegistry.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            destroyQueue.Clear();
            Action ignored;
            while (posted.TryDequeue(out ignored))
            {
            }
            Input.Clear();
            Time.Reset();
            fixedTime = 0;
            Resources.ClearCache();
        }

        // Sends OnApplicationPause(paused) to the active behaviours.
        public static void ApplicationPause(bool paused)
        {
            foreach (Behaviour b in SceneRegistry.Behaviours())
            {
                if (b.live && !b.isDestroyed)
                    Messages.Call(b, Messages.Kind.OnApplicationPause, paused);
            }
        }

        // Sends OnApplicationQuit to the active behaviours.
        public static void ApplicationQuit()
        {
            foreach (Behaviour b in SceneRegistry.Behaviours())
            {
                if (b.live && !b.isDestroyed)
                    Messages.Call(b, Messages.Kind.OnApplicationQuit);
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            foreach (KeyValuePair<Object, double> entry in destroyQueue)
            {
                if (ReferenceEquals(entry.Key, obj) && delay <= 0f)
                    return;
            }
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeValue + Math.Max(0f, delay)));
        }

        static void RunPosted()
        {
            int count = posted.Count;
            for (int i = 0; i < count; i++)
            {
                Action action;
                if (!posted.TryDequeue(out action))
                    break;
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static void RunStart()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (Behaviour b in SceneRegistry.Behaviours())
                {
                    if (!b.live || b.started || b.isDestroyed)
                        continue;
                    b.started = true;
                    any = true;
                    Messages.Call(b, Messages.Kind.Start);
                }
                if (!any)
                    break;
            }
        }

        // The fixed steps the frame's time holds: FixedUpdate, then the 2D bodies move (Unity's physics step).
        static void RunFixedSteps()
        {
            for (; fixedTime + Time.fixedDeltaTime <= Time.timeValue + 1e-6; fixedTime += Time.fixedDeltaTime)
            {
                RunMessage(Messages.Kind.FixedUpdate);
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
        }

        static void RunMessage(Messages.Kind kind)
        {
            foreach (Behaviour b in SceneRegistry.Behaviours())
            {
                if (b.live && b.started && !b.isDestroyed && Messages.Has(b, kind))
                    Messages.Call(b, kind);
            }
        }

        static void RunDestroyQueue()
        {
            for (int pass = 0; pass < 16 && destroyQueue.Count > 0; pass++)
            {
                List<Object> due = new List<Object>();
                for (int i = destroyQueue.Count - 1; i >= 0; i--)
                {
                    if (destroyQueue[i].Value <= Time.timeValue + 1e-6)
                    {
                        due.Insert(0, destroyQueue[i].Key);
                        destroyQueue.RemoveAt(i);
                    }
                }
                if (due.Count == 0)
                    break;
                foreach (Object obj in due)
                {
                    try
                    {
                        Lifecycle.DestroyNow(obj);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
