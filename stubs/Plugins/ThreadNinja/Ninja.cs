// Stand-in for Thread Ninja's Ninja (CielaSpike Thread Ninja plug-in): the thread-switch markers a coroutine yields.
namespace CielaSpike
{
    /// <summary>
    /// Values a coroutine yields to move between a background thread and the main thread. Here every
    /// coroutine runs on the frame loop, so both are plain markers with no effect of their own.
    /// </summary>
    public static class Ninja
    {
        /// <summary>Yielded to go on in a background thread.</summary>
        public static readonly object JumpBack = new object();

        /// <summary>Yielded to go on in the main thread.</summary>
        public static readonly object JumpToUnity = new object();
    }
}
