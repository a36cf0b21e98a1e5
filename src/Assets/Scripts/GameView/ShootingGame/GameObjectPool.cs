/*
 * Reuses instances of one prefab under a fixed parent. TakeObject pops the most recently returned
 * object, skipping destroyed ones, and creates a new one when none are left. PutObject deactivates
 * an object and pushes it back. Taken objects are active and pooled ones are inactive, so
 * activation shows which objects are in use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレハブから作った GameObject を使い回すプール
/// TakeObject で取り出し (足りなければ作る)、PutObject で非表示にして戻す
/// </summary>
public class GameObjectPool
{
    private readonly GameObject prefab;
    private readonly GameObject parent;
    private readonly Stack<GameObject> pooledObjects = new Stack<GameObject>();

    private GameObjectPool(GameObject prefab, GameObject parent)
    {
        this.prefab = prefab;
        this.parent = parent;
    }

    /// <param name="prefab">作る GameObject のプレハブ</param>
    /// <param name="parent">作った GameObject の親</param>
    public static GameObjectPool Create(GameObject prefab, GameObject parent)
    {
        return new GameObjectPool(prefab, parent);
    }

    /// <summary>
    /// 使える GameObject を表示して返す
    /// </summary>
    public GameObject TakeObject()
    {
        while (pooledObjects.Count > 0)
        {
            var pooled = pooledObjects.Pop();
            // Objects destroyed while pooled compare equal to null and are discarded here.
            if (pooled != null)
            {
                pooled.SetActive(true);
                return pooled;
            }
        }
        var created = GameKit.GameObjectUtil.CreateGameObject(prefab, parent);
        created.SetActive(true);
        return created;
    }

    /// <summary>
    /// 使い終わった GameObject を非表示にしてプールに戻す
    /// </summary>
    public void PutObject(GameObject gameObject)
    {
        // The Contains check stops one object being pushed twice and then handed to two users. It
        // scans the whole stack, so its cost grows with the pool size.
        if (gameObject == null || pooledObjects.Contains(gameObject))
        {
            return;
        }
        gameObject.SetActive(false);
        pooledObjects.Push(gameObject);
    }
}
