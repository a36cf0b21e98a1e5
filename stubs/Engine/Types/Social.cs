// Stand-in for UnityEngine.Social (Unity engine): no social platform is behind it, so the user is never signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get { return false; } }

            public string id { get { return ""; } }

            // Answers false: there is no service to sign in to.
            public void Authenticate(Action<bool> callback)
            {
                if (callback != null) callback(false);
            }
        }

        private static readonly ILocalUser s_LocalUser = new LocalUser();

        public static ILocalUser localUser { get { return s_LocalUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }

        /// <summary>
        /// Empty here; Unity opens the active social platform's achievements view.
        /// </summary>
        public static void ShowAchievementsUI()
        {
        }
    }
}
