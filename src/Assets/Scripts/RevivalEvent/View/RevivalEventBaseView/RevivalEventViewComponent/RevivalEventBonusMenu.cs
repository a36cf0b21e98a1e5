/*
 * Two-tab switch between point bonus and ranking bonus. The focused button turns yellow and is
 * disabled so it cannot be pressed again, and the other turns white and is enabled. Initialize
 * builds the button list that ChangeFocus iterates, so it must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RevivalEventBonusMenu : MonoBehaviour {
    [SerializeField]
    NavigationButton pointBonusButton;

    [SerializeField]
    NavigationButton rankingBonusButton;

    private List<NavigationButton> buttons;

    public void Initialize(Action onClickPointBonusButton, Action onClickRankingBonusButton, RevivalEventPointBonus.OriginalType initialType) {
        buttons = new List<NavigationButton>() {
            pointBonusButton, rankingBonusButton
        };


        // Focus changes before the caller's handler runs.
        pointBonusButton.OnSelected = () => {
            this.ChangeFocus(RevivalEventPointBonus.OriginalType.Point);
            onClickPointBonusButton();
        };
        rankingBonusButton.OnSelected = () => {
            this.ChangeFocus(RevivalEventPointBonus.OriginalType.Ranking);
            onClickRankingBonusButton();
        };

        this.ChangeFocus(initialType);
    }

    /// <summary>
    /// Types other than Point and Ranking leave both buttons as they are.
    /// </summary>
    public void ChangeFocus(RevivalEventPointBonus.OriginalType type) {
        switch (type) {
            case RevivalEventPointBonus.OriginalType.Point:
                this.ChangeFocus(pointBonusButton);
                break;
            case RevivalEventPointBonus.OriginalType.Ranking:
                this.ChangeFocus(rankingBonusButton);
                break;
        }
    }

    private void ChangeFocus(NavigationButton selectedButton) {
        foreach (var button in buttons) {
            if (button == selectedButton) {
                button.ChangeButtonType(NavigationButton.ButtonType.SquareYellow);
                button.DisableButton();
            } else {
                button.ChangeButtonType(NavigationButton.ButtonType.SquareWhite);
                button.EnableButton();
            }
        }
    }
}
