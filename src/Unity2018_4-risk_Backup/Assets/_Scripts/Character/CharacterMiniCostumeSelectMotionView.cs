/*
 * Wires a tab bar of motion categories to a row of numbered buttons. Each button sends the
 * Initialize callback two things: the motion type of the tab focused at click time, and its own
 * 1-based number.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ミニキャラモーション選択View
/// </summary>
public class CharacterMiniCostumeSelectMotionView : MonoBehaviour
{
    [SerializeField]
    private TabBar tabBar = null;
    [SerializeField]
    private List<TabBarItem> tabBarItems = null;
    [SerializeField]
    private List<MiniCharacterView.MotionType> motionTypes = null;
    [SerializeField]
    private List<UIButton> buttons = null;
    [SerializeField]
    private List<UILabel> buttonLabels = null;

    private System.Action<MiniCharacterView.MotionType, int> onClickButton = null;

    public void Initialize(System.Action<MiniCharacterView.MotionType, int> onClickButton)
    {
        this.onClickButton = onClickButton;

        // The tab callback always completes with true, so every tab switch is accepted; tab 0
        // starts focused.
        tabBar.Initialize(this.tabBarItems, 0, (_tabBarItem, _completion) => {
            _completion(true);
        });

        for (int i = 0; i < buttons.Count; i++) 
        {
            // Copied inside the loop so each closure keeps its own number: button 0 reports 1 and
            // button 2 reports 3. buttonLabels is indexed in step with buttons, so it needs at
            // least as many entries.
            int motionNumber = i + 1;
            // ボタンイベント登録
            buttons[i].onClick.Add(new EventDelegate(() =>
            {
                // motionTypes is indexed by the focused tab at click time, so it needs one entry
                // per tab.
                if (onClickButton != null) onClickButton(motionTypes[tabBar.CurrentFocusedIndex], motionNumber);
            }));
            GameKit.UIUtil.TrySetText(buttonLabels[i], motionNumber.ToString());
        }
    }
}
