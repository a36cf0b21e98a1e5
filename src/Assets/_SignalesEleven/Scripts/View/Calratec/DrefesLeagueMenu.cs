/*
 * Drives a two-button menu in which the current tab's button is yellow and disabled and the other
 * is white and enabled. Initialize must run before any click, because it builds the list that
 * ChangeFocus walks. Each button first moves the focus to itself and then calls the action the
 * caller supplied, and the menu opens with the detail button focused.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class DrefesLeagueMenu : MonoBehaviour {

    [SerializeField]
    NavigationButton leagueDetailButton; //リーグ詳細ボタン
    [SerializeField]
    NavigationButton leagueBonusButton; //リーグボーナスボタン

    List<NavigationButton> buttons;

    //初期化
    public void Initialize(Action onClickLeagueDetailButton, Action onClickLeagueBonusButton)
    {
        buttons = new List<NavigationButton>{
            leagueDetailButton,leagueBonusButton
        };

        leagueDetailButton.OnSelected = ()=>{
            ChangeFocus(leagueDetailButton);
            onClickLeagueDetailButton();
        };

        leagueBonusButton.OnSelected = ()=>{
            ChangeFocus(leagueBonusButton);
            onClickLeagueBonusButton();
        };

        // ChangeFocus is called directly here rather than through OnSelected, so the caller's
        // detail action is not invoked at startup.
        ChangeFocus(leagueDetailButton);
    }

    private void ChangeFocus(NavigationButton selectedButton)
    {        
        foreach(NavigationButton button in buttons)
        {
            if(button==selectedButton) //選択されたボタン
            {
                button.ChangeButtonType(NavigationButton.ButtonType.SquareYellow);
                button.DisableButton();
            }
            else //選択されていないボタン
            {
                button.ChangeButtonType(NavigationButton.ButtonType.SquareWhite);
                button.EnableButton();
            }
        }
    }
}
