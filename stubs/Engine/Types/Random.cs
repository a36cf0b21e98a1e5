// Stand-in for UnityEngine.Random (Unity engine).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Pseudo-random numbers from one seedable generator. It starts from a fixed seed so that runs
    /// repeat; InitState reseeds it.
    /// </summary>
    public static class Random
    {
        public const int DefaultSeed = 0;

        private static readonly object s_Lock = new object();
        private static System.Random s_Generator = new System.Random(DefaultSeed);

        public static void InitState(int seed)
        {
            lock (s_Lock) s_Generator = new System.Random(seed);
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value
        {
            get
            {
                lock (s_Lock) return (float)(s_Generator.Next(0, 0x1000001) / (double)0x1000000);
            }
        }

        /// <summary>An int in [min, max); min when max equals min; in (max, min] when max is below min.</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            lock (s_Lock)
            {
                if (min < max) return s_Generator.Next(min, max);
                return (int)(min - s_Generator.NextInt64(0L, (long)min - max));
            }
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            float t = value;
            return min + (max - min) * t;
        }
    }
}
