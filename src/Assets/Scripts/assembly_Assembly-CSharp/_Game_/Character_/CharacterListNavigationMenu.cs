/*
 * Year tabs for the character list: four navigation buttons for the first, second and third years
 * and for teachers. The public Initialize stores the callback and wires each button to highlight
 * itself and report its year. It shows only the buttons whose year is enabled. It then triggers
 * the handler of the initial year, so that tab starts highlighted and the callback fires once
 * right away.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CharacterListNavigationMenu : MonoBehaviour
{
        [SerializeField]
        NavigationButton year1;

        [SerializeField]
        NavigationButton year2;

        [SerializeField]
        NavigationButton year3;

        [SerializeField]
        NavigationButton ob;

        System.Action<Character.YearType> onClick;

        List<NavigationButton> buttons;

        public void Initialize(List<Character.YearType> enableYearTypes, Character.YearType initialSelected, System.Action<Character.YearType> onClick) {
            // Must be stored before the OnSelected call below, because that call invokes onClick
            // immediately.
            this.onClick = onClick;

            Initialize (enableYearTypes);

            // A year outside these four selects no tab and does not call the callback.
            switch (initialSelected) {
            case Character.YearType.First:
                year1.OnSelected ();
                break;
            case Character.YearType.Second:
                year2.OnSelected ();
                break;
            case Character.YearType.Third:
                year3.OnSelected ();
                break;
            case Character.YearType.Teacher:
                ob.OnSelected ();
                break;
            }
        }

        void Initialize(List<Character.YearType> enableYearTypes)
        {
            // SelectButton iterates this list, so it must be built before any handler runs.
            buttons = new List<NavigationButton>(){ year1, year2, year3, ob };

            year1.OnSelected = () => {
                SelectButton(year1);
                onClick (Character.YearType.First);
            };
            year2.OnSelected = () => {
                SelectButton(year2);

                onClick(Character.YearType.Second);
            };
            year3.OnSelected = () => {
                SelectButton(year3);

                onClick(Character.YearType.Third);
            };
            ob.OnSelected = () => {
                SelectButton(ob);
                onClick(Character.YearType.Teacher);
            };

            // A year absent from enableYearTypes hides its tab, but the tab's handler is still
            // wired and can still be chosen as the initial selection.
            UIUtil.TrySetActive(year1, enableYearTypes.IndexOf(Character.YearType.First) >= 0);
            UIUtil.TrySetActive(year2, enableYearTypes.IndexOf(Character.YearType.Second) >= 0);
            UIUtil.TrySetActive(year3, enableYearTypes.IndexOf(Character.YearType.Third) >= 0);
            UIUtil.TrySetActive(ob, enableYearTypes.IndexOf(Character.YearType.Teacher) >= 0);
        }

        /// <summary>
        /// The chosen tab turns yellow and is disabled so it cannot be tapped again; every other
        /// tab turns white and becomes tappable.
        /// </summary>
        void SelectButton(NavigationButton selectedButton)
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
