// Stand-in for UnityEngine.AsyncOperation and ResourceRequest (Unity engine).
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        bool finished;
        Action<AsyncOperation> completedHandlers;

        public AsyncOperation()
        {
        }

        internal AsyncOperation(bool done)
        {
            finished = done;
        }

        public bool isDone
        {
            get { return finished; }
        }

        /// <summary>
        /// In this stub, progress is only ever 0 or 1. Unity reports values in between while the
        /// operation runs.
        /// </summary>
        public float progress
        {
            get { return finished ? 1f : 0f; }
        }

        public int priority { get; set; }

        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (finished)
                {
                    if (value != null)
                        value(this);
                }
                else
                {
                    completedHandlers += value;
                }
            }
            remove
            {
                completedHandlers -= value;
            }
        }

        // Marks the operation done and raises completed.
        internal void Complete()
        {
            if (finished)
                return;
            finished = true;
            Action<AsyncOperation> handlers = completedHandlers;
            completedHandlers = null;
            if (handlers != null)
            {
                try
                {
                    handlers(this);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loadedAsset;

        public ResourceRequest()
        {
        }

        internal ResourceRequest(Object asset) : base(true)
        {
            loadedAsset = asset;
        }

        public Object asset
        {
            get { return loadedAsset; }
        }
    }
}
