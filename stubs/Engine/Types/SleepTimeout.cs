// Stand-in for UnityEngine.SleepTimeout (Unity engine).
namespace UnityEngine
{
    /// <summary>Special values of Screen.sleepTimeout.</summary>
    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
