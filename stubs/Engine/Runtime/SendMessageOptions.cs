// Stand-in for UnityEngine.SendMessageOptions (Unity engine).
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }
}
