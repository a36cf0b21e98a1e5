/*
 * Modal dialog for a locked background that shows its preview, the owned release ticket count, the
 * unlock condition and an optional caution. It offers buttons to release with a ticket, run a go
 * action, or cancel. Initialize lays out labels and buttons from its arguments, and the click
 * handlers hand control back through the stored callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

// 背景解放/解放条件のダイアログ
public class BackgroundReleaseDialogView : ModalView
{
    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Background/BackgroundReleaseDialogView");
        }
    }

    Background background;
    Action<Background> onClickRelease;
    Action goAction;

    [SerializeField]
    BackgroundViewModel backgroundViewModel;
    [SerializeField]
    UILabel title;
    [SerializeField]
    UILabel ticketsCountLabel;
    [SerializeField]
    UIButton goButton;
    [SerializeField]
    UILabel goButtonLabel;
    [SerializeField]
    UIButton cancelButton;
    [SerializeField]
    UILabel conditionLabel;
    [SerializeField]
    UILabel cautionLabel;
    [SerializeField]
    UIButton releaseButton;
    [SerializeField]
    UISprite releaseDisabledButton;

    public void Initialize(Background background, int ownTicketsCount, string conditionText, Action goAction, string goButtonText, string cautionText, Dictionary<string, Asset> assets, Action<Background> onClickRelease)
    {
        this.background = background;
        this.onClickRelease = onClickRelease;
        this.goAction = goAction;

        backgroundViewModel.BindEntityToView(assets, background);
        UIUtil.TrySetText(ticketsCountLabel, string.Format(AppLocalization.Dictionary.StoryReleaseTicketOwnCountFormat, ownTicketsCount));
        // With no tickets, the release button is hidden and the disabled sprite is shown in its
        // place.
        if (ownTicketsCount > 0)
        {
            UIUtil.TrySetActive(releaseButton, true);
            UIUtil.TrySetActive(releaseDisabledButton, false);
        }
        else
        {
            UIUtil.TrySetActive(releaseButton, false);
            UIUtil.TrySetActive(releaseDisabledButton, true);
        }
        UIUtil.TrySetText(conditionLabel, conditionText);
        if (string.IsNullOrEmpty(cautionText))
        {
            UIUtil.TrySetActive(cautionLabel, false);
        }
        else
        {
            UIUtil.TrySetText(cautionLabel, cautionText);
            // When a caution is shown, the condition label moves to local y -10.
            PositionUtil.LocalPositionAtY(conditionLabel.gameObject, -10);
        }
        UIUtil.TrySetText(goButtonLabel, goButtonText);
        // With no go action, the go button is hidden and cancel is centred at local x 0.
        if (goAction == null)
        {
            UIUtil.TrySetActive(goButton, false);
            PositionUtil.LocalPositionAtX(cancelButton.gameObject, 0);
        }
        UIUtil.TrySetText(title, background.NameWithTermType(background.DefaultTimeType));
    }

    public void OnClickRelease()
    {
        // The dialog closes before the callback runs; nothing happens if no callback was given.
        if (onClickRelease != null)
        {
            Close();
            onClickRelease(background);
        }
    }

    public void OnClickGo()
    {
        if (goAction != null)
        {
            goAction();
        }
        // Closes whether or not a go action exists.
        Close();
    }
}
