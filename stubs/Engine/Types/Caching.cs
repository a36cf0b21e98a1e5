// Stand-in for UnityEngine.Caching (Unity engine).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The cache of downloaded asset bundles, by URL and version, kept in memory. Whatever downloads a
    /// bundle records it with AddCachedVersion; the game asks with IsVersionCached.
    /// </summary>
    public sealed class Caching
    {
        private static readonly object s_Lock = new object();
        private static readonly HashSet<string> s_Cached = new HashSet<string>();
        private static int s_ExpirationDelay = 12960000;

        private static string Key(string url, int version)
        {
            return version + "\n" + (url ?? "");
        }

        public static bool ready { get { return true; } }

        /// <summary>Seconds an unused bundle stays in the cache (default 150 days).</summary>
        public static int expirationDelay
        {
            get { return s_ExpirationDelay; }
            set { s_ExpirationDelay = value; }
        }

        public static bool IsVersionCached(string url, int version)
        {
            lock (s_Lock) return s_Cached.Contains(Key(url, version));
        }

        /// <summary>Marks a cached bundle as just used; false when it is not in the cache.</summary>
        public static bool MarkAsUsed(string url, int version)
        {
            return IsVersionCached(url, version);
        }

        /// <summary>Records that a bundle of that URL and version is now in the cache.</summary>
        public static void AddCachedVersion(string url, int version)
        {
            lock (s_Lock) s_Cached.Add(Key(url, version));
        }

        /// <summary>Empties the cache.</summary>
        public static bool CleanCache()
        {
            lock (s_Lock) s_Cached.Clear();
            return true;
        }

        public static bool ClearCache()
        {
            return CleanCache();
        }
    }
}
