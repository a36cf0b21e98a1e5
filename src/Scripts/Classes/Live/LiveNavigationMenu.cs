/*
 * Two-tab navigation menu. Selecting a tab first restyles both tabs and then runs that tab's
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameKit
{
    public class LiveNavigationMenu : MonoBehaviour
    {
        [SerializeField]
        private NavigationButton nowPerformance;

        [SerializeField]
        private NavigationButton finished;

        private List<NavigationButton> buttons;

        public void Initialize(System.Action onClickNowPerformance, System.Action onClickFinished)
        {
            // The list is built here, so SelectButton works only after Initialize.
            buttons = new List<NavigationButton>() { nowPerformance, finished };
            nowPerformance.OnSelected = () =>
            {
                SelectButton(nowPerformance);
                onClickNowPerformance();
            };
            finished.OnSelected = () =>
            {
                SelectButton(finished);
                onClickFinished();
            };
        }

        /// <summary>
        /// The selected tab turns yellow and disabled, so it cannot be picked again; every other
        /// tab turns white and enabled.
        /// </summary>
        private void SelectButton(NavigationButton selectedButton)
        {
            foreach (var button in buttons)
            {
                if (button == selectedButton)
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
    }
}
