/*
 * Shows a short transition screen. One second after it appears, Unity's Invoke calls GoQuest by
 * name, so the string must match the method name. GoQuest then switches to QuestController with
 * FromBattle set to true.
 */
using UnityEngine;
using GameKit;

/// <summary>
/// アクションドレフェス：クエスト遷移コントローラ
/// </summary>
public class QuestTransitionController : AppPrefabController
{
    /// <summary>アクションドレフェス：クエスト遷移プレハブへのパス</summary>
    public static string PrefabDirPath { get { return "Prefabs/Quest"; } }

    /// <summary>アクションドレフェス：クエスト遷移プレハブ名</summary>
    public static string PrefabName { get { return "QuestTransitionController"; } }

    public override void onAppear ()
    {
        Invoke ("GoQuest", 1f);
    }

    private void GoQuest ()
    {
        var parameter = new ControllerParameter ();
        parameter.Add (QuestController.ParameterKey.FromBattle, true);
        AppApplication.SwitchController<QuestController> (parameter, true);
    }

}
