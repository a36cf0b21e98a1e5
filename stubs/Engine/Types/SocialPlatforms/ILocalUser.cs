// Stand-in for UnityEngine.SocialPlatforms.ILocalUser (Unity engine).
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>The player signed in on this device.</summary>
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);

        bool authenticated { get; }

        string id { get; }
    }
}
