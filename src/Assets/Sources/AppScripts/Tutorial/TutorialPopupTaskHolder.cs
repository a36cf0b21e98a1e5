/*
 * Holds the ordered pages of one tutorial popup as a ScriptableObject asset, one asset per
 * TaskType. Load finds the asset by the enum name. When the asset is missing it returns an unsaved
 * empty instance, and when the asset's list is null it gives it an empty one, so callers can
 * always iterate tasks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チュートリアルポップアップで順に見せるページ(説明画像とメッセージ)の一覧
/// TaskType ごとに Resources/Tutorial/PopupTasks/{TaskType} に置く
/// </summary>
public class TutorialPopupTaskHolder : ScriptableObject
{
    public static readonly string ResourceDirPath = "Tutorial/PopupTasks/";

    public enum TaskType
    {
        Producer,
        Gacha2_1,
        CardMenu,
        CardDetail,
        Quest1_1,
        Quest1_2,
        Quest1_3,
        Quest1_4,
        Quest1_6,
        Quest2_1,
        Quest2_2,
        Quest2_3,
        QuestUnit,
        QuestLive,
        Road1_1,
        Road1_2,
        RevivalEvent1_1,
        LiveExtraGame1_1,
        LiveExtraGame1_2,
        LiveExtraGame1_3,
        LiveExtraGame1_4,
        LiveExtraGame1_5,
        LiveExtraGame1_6,
    }

    /// <summary>
    /// ポップアップの1ページ
    /// </summary>
    [Serializable]
    public class Task
    {
        /// <summary>説明画像のアセットコード(無ければメッセージのみのページ)</summary>
        public string ExplainTextureAssetCode;
        /// <summary>メッセージの文言キー(AppLocalization.Get で引く)</summary>
        public string MessageKey;
    }

    /// <summary>
    /// Pages are shown in list order.
    /// </summary>
    public List<Task> tasks = new List<Task>();

    /// <summary>
    /// TaskType のページ一覧を読み込む(無ければページの無い一覧)
    /// </summary>
    public static TutorialPopupTaskHolder Load(TaskType taskType)
    {
        // The path is the directory plus the enum name, e.g. Quest1_1 gives
        // "Tutorial/PopupTasks/Quest1_1".
        var holder = Resources.Load<TutorialPopupTaskHolder>(ResourceDirPath + taskType.ToString());
        if (holder == null)
        {
            // A missing asset yields a fresh in-memory instance with no pages rather than null.
            holder = CreateInstance<TutorialPopupTaskHolder>();
        }
        // Guards against an asset whose serialized list is null.
        if (holder.tasks == null)
        {
            holder.tasks = new List<Task>();
        }
        return holder;
    }
}
