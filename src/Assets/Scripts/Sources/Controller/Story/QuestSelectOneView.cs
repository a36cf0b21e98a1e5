/*
 * Quest variant of SelectOneView; its Prefab hides the base one and loads the quest prefab.
 */
using UnityEngine;

/// <summary>
/// クエストイベントの会話で、言葉の選択肢から一つを選ぶ
/// </summary>
public class QuestSelectOneView : SelectOneView
{
    public static new GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Quest/QuestSelectOneView"); }
    }
}
