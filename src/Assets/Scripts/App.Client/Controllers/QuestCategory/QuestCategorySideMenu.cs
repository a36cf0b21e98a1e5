/*
 * Drives three category buttons so the button for the shown category cannot be pressed.
 */
using UnityEngine;

/// <summary>
/// クエストカテゴリ一覧のサイドメニュー (ノーマル / ウィークデイ / イベント)
/// 表示中のカテゴリのボタンを選択中 (押せない) にする
/// </summary>
public class QuestCategorySideMenu : MonoBehaviour
{
    [SerializeField]
    private UIButton normalButton;

    [SerializeField]
    private UIButton weekdayButton;

    [SerializeField]
    private UIButton eventButton;

    /// <summary>
    /// ボタンを表示し、どれも押せる状態にする
    /// </summary>
    public void InitButtons()
    {
        // Null slots are skipped, so a menu without some buttons still works.
        foreach (var button in new[] { normalButton, weekdayButton, eventButton })
        {
            if (button != null)
            {
                button.gameObject.SetActive(true);
                button.isEnabled = true;
            }
        }
    }

    public void SetActiveNormalButton()
    {
        SetActiveButton(normalButton);
    }

    public void SetActiveWeekdayButton()
    {
        SetActiveButton(weekdayButton);
    }

    public void SetActiveEventButton()
    {
        SetActiveButton(eventButton);
    }

    private void SetActiveButton(UIButton activeButton)
    {
        foreach (var button in new[] { normalButton, weekdayButton, eventButton })
        {
            if (button != null)
            {
                // Only the matching button is disabled; the others are re-enabled. With a null
                // argument all stay enabled. Visibility is not changed here.
                button.isEnabled = (button != activeButton);
            }
        }
    }
}
