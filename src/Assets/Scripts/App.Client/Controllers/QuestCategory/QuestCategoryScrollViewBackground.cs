using UnityEngine;

/// <summary>
/// クエストカテゴリ一覧のスクロールビューの背景
/// </summary>
public class QuestCategoryScrollViewBackground : MonoBehaviour
{
}
