/*
 * Runs actions one after another in a coroutine and waits the given number of seconds after each
 * one. TaskQueue returns an empty dictionary from action to wait time, which the caller fills and
 * passes to DoTaskChain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// 処理を順番に、それぞれの後に指定の秒数を待ちながら実行する
/// TaskQueue() に (処理, 処理後に待つ秒数) を追加した順に並べ、DoTaskChain で開始する
/// </summary>
public class TaskChainService : Service<TaskChainService>
{
    /// <summary>
    /// 空のタスクの列(追加した順に実行される)
    /// </summary>
    public Dictionary<Action, float> TaskQueue()
    {
        // Each Action is a key, so adding the same delegate instance twice with Add throws.
        return new Dictionary<Action, float>();
    }

    /// <summary>
    /// タスクの列の実行を始める(呼んだ時点で最初の処理が実行される)
    /// </summary>
    public void DoTaskChain(Dictionary<Action, float> taskQueue)
    {
        if (taskQueue == null || taskQueue.Count == 0)
        {
            return;
        }
        // The entries are copied into a list, so later changes to the caller's dictionary do not
        // affect a chain that is already running.
        var tasks = new List<KeyValuePair<Action, float>>(taskQueue);
        StartCoroutine(RunTasks(tasks));
    }

    private IEnumerator RunTasks(List<KeyValuePair<Action, float>> tasks)
    {
        foreach (var task in tasks)
        {
            if (task.Key != null)
            {
                task.Key();
            }
            // A wait of zero or less goes straight on to the next action in the same frame.
            if (task.Value > 0f)
            {
                yield return new WaitForSeconds(task.Value);
            }
        }
    }
}
