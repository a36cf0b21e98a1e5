/*
 * Three-tab menu for the event point bonus, the ranking bonus and the ranking. Initialize puts the
 * controller's three callbacks on the buttons and builds the list used for focus. The Select
 * methods fire a button's callback as if it had been tapped, and ChangeFocus highlights one tab.
 * Initialize has to run first: before it, the buttons' OnSelected is unset and the list is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventBonusMenu : MonoBehaviour
{
  #region Embedded class

  public enum MenuType
  {
    PointBonus,
    RankingBonus,
    Ranking,
  }

  #endregion

  #region Serialize variables

  [SerializeField]
  private NavigationButton pointBonusButton;

  [SerializeField]
  private NavigationButton rankingBonusButton;

  [SerializeField]
  private NavigationButton rankingButton;

  #endregion

  #region Property variables

  #endregion

  #region Public variables

  #endregion

  #region Private variables

  private List<NavigationButton> buttons;

  #endregion

  // -------------------------------------------- Unity lifecycle

  // -------------------------------------------- Events

  #region Protected / Public methods

  // controllerからcallされる
  public void Initialize(Action onClickPointBonusButton, Action onClickRankingBonusButton, Action onClickRankingButton)
  {
    this.buttons = new List<NavigationButton>()
    {
      this.pointBonusButton,
      this.rankingBonusButton,
      this.rankingButton,
    };

    this.pointBonusButton.OnSelected = () =>
    {
      onClickPointBonusButton();
    };

    this.rankingBonusButton.OnSelected = () =>
    {
      onClickRankingBonusButton();
    };

    this.rankingButton.OnSelected = () =>
    {
      onClickRankingButton();
    };
  }

  // controllerからcallされる
  public void SelectPointBonusButton()
  {
    // Only runs the callback; the tab's highlight changes only through ChangeFocus.
    this.pointBonusButton.OnSelected();
  }

  // controllerからcallされる
  public void SelectRankingBonusButton()
  {
    this.rankingBonusButton.OnSelected();
  }

  // controllerからcallされる
  public void SelectRankingButton()
  {
    this.rankingButton.OnSelected();
  }

  public void ChangeFocus(MenuType menuType)
  {
    // A value matching no case leaves the buttons unchanged.
    switch (menuType)
    {
      case MenuType.PointBonus:
        ChangeFocus(this.pointBonusButton);
        break;
      case MenuType.RankingBonus:
        ChangeFocus(this.rankingBonusButton);
        break;
      case MenuType.Ranking:
        ChangeFocus(this.rankingButton);
        break;
    }
  }

  #endregion

  #region Protected / private methods

  // 引数のボタンにフォーカスをあてる
  private void ChangeFocus(NavigationButton selectedButton)
  {
    foreach (var button in this.buttons)
    {
      // 現在選択されてるボタンと合致した場合
      if (button == selectedButton)
      {
        // The focused tab turns yellow and is disabled so it cannot be tapped again. Every other
        // tab turns white and is enabled, so exactly one tab is focused after each call.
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
  #endregion

}
