/*
 * Makes a row of UIButtons act as one choice. Each click selects its button, disables it while
 * enabling the others, and reports the index through OnValueChanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 並んだボタンから一つを選ぶ (選んでいるボタンは押せない表示にする)
/// </summary>
public class SegmentedButton : MonoBehaviour
{
    [SerializeField]
    private List<UIButton> buttons = new List<UIButton>();

    /// <summary>
    /// ボタンが押されて選択が変わった時 (自分, 選んだボタンの番号)
    /// </summary>
    public Action<SegmentedButton, int> OnValueChanged;

    public int SelectedIndex { get; private set; }

    void Awake()
    {
        for (int index = 0; index < buttons.Count; index++)
        {
            // Copied per iteration so each lambda captures its own index rather than the shared
            // loop variable.
            var buttonIndex = index;
            if (buttons[index] != null)
            {
                EventDelegate.Add(buttons[index].onClick, () => OnClick(buttonIndex));
            }
        }
    }

    /// <summary>
    /// index 番目のボタンを選ぶ
    /// </summary>
    public void OnClick(int index)
    {
        // This can also be called from code to set the initial choice, and it fires OnValueChanged
        // then too. An index outside the list leaves every button enabled.
        SelectedIndex = index;
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i] != null)
            {
                buttons[i].isEnabled = (i != index);
            }
        }
        if (OnValueChanged != null)
        {
            OnValueChanged(this, index);
        }
    }
}
