// Stand-in for UnityEngine.Input (Unity engine).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly object gate = new object();
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static HashSet<KeyCode> up = new HashSet<KeyCode>();

        // Makes the key read as down during the next frame.
        public static void PressKey(KeyCode key)
        {
            lock (gate)
                pending.Add(key);
        }

        internal static void BeginFrame()
        {
            lock (gate)
            {
                up = down;
                down = new HashSet<KeyCode>(pending);
                pending.Clear();
            }
        }

        internal static void Clear()
        {
            lock (gate)
            {
                pending.Clear();
                down = new HashSet<KeyCode>();
                up = new HashSet<KeyCode>();
            }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            // A press lasts a single frame here, so GetKey gives the same answer as GetKeyDown; in
            // Unity, GetKey stays true for every frame the key is held.
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch[] touches
        {
            get { return new Touch[0]; }
        }

        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.");
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }
    }
}
