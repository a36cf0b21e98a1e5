/*
 * Treats a list of navigation buttons as tabs. Selecting one turns it yellow and unclickable,
 * turns the others white and clickable, and reports the selected index to the callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NavigationMenu : MonoBehaviour
{
	[SerializeField] List<NavigationButton> buttons;
	Action<int> onChangeMenu;

	void Awake()
	{
		foreach (var button in buttons) {
			// A per-iteration copy so that each handler refers to its own button.
			var _button = button;
			_button.OnSelected = () => {

				ChangeFocus(_button);

				if (onChangeMenu != null) {
					// The callback receives the button's position in the serialized list.
					var index = buttons.IndexOf(_button);
					onChangeMenu(index);
				}
			};
		}
	}

	public void Initialize(Action<int> onChangeMenu)
	{
		this.onChangeMenu = onChangeMenu;
	}

	public void Select(int index)
	{
		// Triggers the same handler as a click, so both the focus change and the callback happen;
		// Awake must have run first.
		var button = buttons[index];
		button.OnSelected();
	}

	public void ChangeFocus(int index)
	{
		var button = buttons[index];
		ChangeFocus(button);
	}

	/// <summary>
	/// The selected button is disabled so it cannot be selected again while it has focus.
	/// </summary>
	void ChangeFocus(NavigationButton selectedButton)
	{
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
