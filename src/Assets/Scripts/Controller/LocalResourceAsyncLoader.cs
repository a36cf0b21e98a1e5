/*
 * Loads a Resources asset asynchronously inside a coroutine run by AsyncTaskRunner and hands it to
 * the completion callback. Because of the as cast, the result is null when nothing is found at the
 * path or the asset is not of type T.
 */
using CielaSpike;
using GameKit;
using System.Collections;
using UnityEngine;

/// <summary>
/// Resourcesフォルダから指定のリソースを非同期で読み込む
/// </summary>
public class LocalResourceAsyncLoader
{
    public static void Load<T>(string prefabPath, System.Action<T> completion) where T: UnityEngine.Object
    {
        var task = new LoadTask<T>();
        task.Path = prefabPath;
        AsyncTaskRunner.RunCoroutine(task.Routine(), () => {
            completion(task.loadedResouce);
        });
    }

    private class LoadTask<T> where T: UnityEngine.Object
    {
        public string Path;

        public T loadedResouce;

        public IEnumerator Routine()
        {
            yield return Ninja.JumpToUnity;

            var req = Resources.LoadAsync<T>(Path);
            yield return req;

            loadedResouce = req.asset as T;
        }
    }
}
