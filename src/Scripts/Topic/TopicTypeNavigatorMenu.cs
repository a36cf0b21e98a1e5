/*
 * Three-tab menu for choosing a topic type. Initialize stores a callback per tab and wires each
 * button so that selecting it highlights that tab and then runs its callback. It also highlights
 * the tab for the starting type without running any callback. The selected tab turns yellow and
 * disabled, and the others turn white and enabled, so the current tab cannot be chosen again.
 */
using System.Collections.Generic;
using UnityEngine;

public class TopicTypeNavigatorMenu : MonoBehaviour
{
    [SerializeField] private NavigationButton generalButton;
    [SerializeField] private NavigationButton characterButton;
    [SerializeField] private NavigationButton eventButton;

    private System.Action onClickGeneral;
    private System.Action onClickCharacter;
    private System.Action onClickEvent;
    private List<NavigationButton> buttons;

    /// <summary>
    /// The switch has no default, so an unlisted type leaves the buttons with no tab highlighted by
    /// this call.
    /// </summary>
    public void Initialize(System.Action onClickGeneral, System.Action onClickCharacter, System.Action onClickEvent, Topic.TopicType topicType)
    {
        this.onClickGeneral = onClickGeneral;
        this.onClickCharacter = onClickCharacter;
        this.onClickEvent = onClickEvent;
        // Must run before SelectButton, which iterates the button list built there.
        Initialize();
        switch (topicType)
        {
            case Topic.TopicType.General:
                SelectButton(generalButton);
                break;
            case Topic.TopicType.Character:
                SelectButton(characterButton);
                break;
            case Topic.TopicType.Event:
                SelectButton(eventButton);
                break;
        }
    }

    private void Initialize()
    {
        this.buttons = new List<NavigationButton>() { this.generalButton, this.characterButton, this.eventButton };
        // The highlight changes before the callback runs, so the callback sees the new tab already
        // selected.
        this.generalButton.OnSelected = () =>
        {
            SelectButton(generalButton);
            OnClickGeneral();
        };
        this.characterButton.OnSelected = () =>
        {
            SelectButton(characterButton);
            OnClickCharacter();
        };
        this.eventButton.OnSelected = () =>
        {
            SelectButton(eventButton);
            OnClickEvent();
        };
    }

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

    /// <summary>
    /// These public handlers invoke their callbacks without null checks, so all three must be
    /// passed to Initialize before any tab is selected.
    /// </summary>
    public void OnClickGeneral()
    {
        this.onClickGeneral();
    }

    public void OnClickCharacter()
    {
        this.onClickCharacter();
    }

    public void OnClickEvent()
    {
        this.onClickEvent();
    }
}
