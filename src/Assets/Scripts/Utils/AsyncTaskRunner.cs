/*
 * Runs a Thread Ninja-style coroutine entirely on the main thread. The routine is stepped inside a
 * coroutine started by GKCoroutineHost. The thread-switch markers are dropped and everything else
 * is yielded, and completion is called at the end.
 */
using System;
using System.Collections;
using CielaSpike;
using GameKit;

/// <summary>
/// Thread Ninja 形式のコルーチン(Ninja.JumpBack / Ninja.JumpToUnity でスレッドを行き来するもの)を実行する
/// ここでは全てメインスレッドのフレームループで実行し、スレッド切り替えの目印は読み飛ばす
/// </summary>
public static class AsyncTaskRunner
{
    /// <summary>
    /// コルーチンを開始し、最後まで進んだら completion を呼ぶ
    /// </summary>
    public static void RunCoroutine(IEnumerator routine, Action completion)
    {
        GKCoroutineHost.Run(Run(routine, completion));
    }

    private static IEnumerator Run(IEnumerator routine, Action completion)
    {
        if (routine != null)
        {
            // Only this top-level routine is stepped here. Other yielded values go on to the host
            // coroutine, and markers yielded by nested routines are not filtered.
            while (routine.MoveNext())
            {
                object current = routine.Current;
                if (current == Ninja.JumpBack || current == Ninja.JumpToUnity)
                {
                    // スレッドの切り替えは不要なので、そのまま続ける
                    continue;
                }
                yield return current;
            }
        }
        // completion also runs for a null routine. It does not run if MoveNext throws, because the
        // exception ends the coroutine.
        if (completion != null)
        {
            completion();
        }
    }
}
