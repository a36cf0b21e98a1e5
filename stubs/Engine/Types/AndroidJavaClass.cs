// Stand-in for UnityEngine.AndroidJavaClass (Unity engine).
namespace UnityEngine
{
    /// <summary>A Java class on Android, for its static members; see AndroidJavaObject (no Java here).</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
