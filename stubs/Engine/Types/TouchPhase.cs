// Stand-in for UnityEngine.TouchPhase (Unity engine).
namespace UnityEngine
{
    /// <summary>The stage of a finger's touch.</summary>
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }
}
