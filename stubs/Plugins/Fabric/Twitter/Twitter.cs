// Stand-in for Fabric's Twitter Kit for Unity: Twitter, TwitterSession, ApiError (namespace Fabric.Twitter).
using System;

namespace Fabric.Twitter
{
    /// <summary>Twitter sign-in. Nobody can sign in here: LogIn always reports a failure.</summary>
    public class Twitter
    {
        static TwitterSession session;

        /// <summary>The signed-in user's session; null when nobody is signed in.</summary>
        public static TwitterSession Session
        {
            get { return session; }
        }

        public static void LogIn(Action<TwitterSession> successCallback, Action<ApiError> failureCallback)
        {
            if (failureCallback != null)
            {
                failureCallback(new ApiError(401, "not signed in"));
            }
        }

        public static void LogOut()
        {
            session = null;
        }
    }

    /// <summary>A signed-in Twitter user.</summary>
    public class TwitterSession
    {
        public long id;
        public string userName;

        public TwitterSession(long id, string userName)
        {
            this.id = id;
            this.userName = userName;
        }
    }

    /// <summary>Why a Twitter request failed.</summary>
    public class ApiError
    {
        public int code;
        public string message;

        public ApiError(int code, string message)
        {
            this.code = code;
            this.message = message;
        }
    }
}
