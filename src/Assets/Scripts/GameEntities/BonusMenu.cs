/*
 * Tab bar of three navigation buttons for point bonus, ranking bonus and ranking. Initialize wires
 * each button to a caller action. It must run before the Select methods, which invoke those
 * actions directly, and before ChangeFocus, which walks the button list built there. Focus is
 * shown by colour and by disabling the focused tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class BonusMenu : MonoBehaviour
{
    [SerializeField]
    NavigationButton pointBonusButton = null;

    [SerializeField]
    NavigationButton rankingBonusButton = null;

    [SerializeField]
    NavigationButton rankingButton = null;

    /// <summary>
    /// Built in Initialize and null until then; ChangeFocus iterates it.
    /// </summary>
    List<NavigationButton> buttons;

    public enum MenuType
    {
        PointBonus,
        RankingBonus,
        Ranking
    }

    public void Initialize(Action onClickPointBonusButton, Action onClickRankingBonusButton, Action onClickRankingButton)
    {
        buttons = new List<NavigationButton>()
        {
            pointBonusButton,
            rankingBonusButton,
            rankingButton
        };

        pointBonusButton.OnSelected = () => { onClickPointBonusButton(); };
        rankingBonusButton.OnSelected = () => { onClickRankingBonusButton(); };
        rankingButton.OnSelected = () => { onClickRankingButton(); };
    }

    public void SelectPointBonusButton()
    {
        // Runs the same action as a tap, so the caller's handler fires without user input.
        pointBonusButton.OnSelected();
    }

    public void SelectRankingBonusButton()
    {
        rankingBonusButton.OnSelected();
    }

    public void SelectRankingButton()
    {
        rankingButton.OnSelected();
    }

    public void ChangeFocus(MenuType menuType)
    {
        switch (menuType)
        {
            case MenuType.PointBonus:
                ChangeFocus(pointBonusButton);
                break;
            case MenuType.RankingBonus:
                ChangeFocus(rankingBonusButton);
                break;
            case MenuType.Ranking:
                ChangeFocus(rankingButton);
                break;
        }
    }

    /// <summary>
    /// The focused button turns yellow and is disabled so it cannot be tapped again; every other
    /// button turns white and is enabled.
    /// </summary>
    void ChangeFocus(NavigationButton selectedButton)
    {
        foreach(NavigationButton button in buttons)
        {
            if(button == selectedButton)
            {
                button.ChangeButtonType(NavigationButton.ButtonType.SquareYellow);
                button.DisableButton();
            }
            else
            {
                button.ChangeButtonType(NavigationButton.ButtonType.SquareWhite);
                button.EnableButton();
            }
        }
    }

    public void HideRankingButton()
    {
        // Only hides the button; it stays in the list, so ChangeFocus still recolours it.
        UIUtil.TrySetActive(rankingButton, false);
    }
}
