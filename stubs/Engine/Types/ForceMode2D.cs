// Stand-in for UnityEngine.ForceMode2D (Unity engine).
namespace UnityEngine
{
    /// <summary>How Rigidbody2D.AddForce applies a force.</summary>
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1,
    }
}
