/*
 * Moves objects with iTween and runs a callback when each move ends. Every MoveTo adds a fresh
 * receiver component and passes it back as the completion parameter. Only that receiver reacts,
 * calls the callback once and removes itself.
 */
using System;
using UnityEngine;

/// <summary>
/// iTween を使った移動の補助
/// </summary>
public static class TweenUtil
{
    /// <summary>
    /// 画面外(表示前のオブジェクトを置いておく位置)
    /// </summary>
    public static Vector3 OffScreenPosition()
    {
        // A fixed far-away point for parking objects before they are shown.
        return new Vector3(10000.0f, 10000.0f, 0.0f);
    }

    /// <summary>
    /// ローカル座標 to まで time 秒で移動し、終わったら completion を呼ぶ
    /// </summary>
    public static void MoveTo(GameObject target, Vector3 to, float time, iTween.EaseType easeType, Action completion)
    {
        if (target == null)
        {
            return;
        }
        // A separate receiver per call keeps each move's completion apart even when several moves
        // target one object.
        var receiver = target.AddComponent<MoveCompletionReceiver>();
        receiver.Completion = completion;
        // islocal makes "to" a local position. iTween sends the oncomplete message to the target
        // with the receiver as its argument.
        iTween.MoveTo(target, iTween.Hash(
            "position", to,
            "time", time,
            "easetype", easeType,
            "islocal", true,
            "oncomplete", "OnTweenUtilMoveComplete",
            "oncompletetarget", target,
            "oncompleteparams", receiver));
    }

    /// <summary>
    /// MoveTo の完了を受け取って completion を呼ぶ(1回の MoveTo につき1つ)
    /// </summary>
    private class MoveCompletionReceiver : MonoBehaviour
    {
        public Action Completion;

        private void OnTweenUtilMoveComplete(MoveCompletionReceiver receiver)
        {
            // The message can reach every receiver on the object, so each ignores completions that
            // are not its own.
            if (receiver != this)
            {
                return;
            }
            Action completion = Completion;
            Completion = null;
            // The callback is cleared and the component destroyed before the callback runs, so it
            // cannot fire twice.
            Destroy(this);
            if (completion != null)
            {
                completion();
            }
        }
    }
}
