/*
 * Runs the card list menu's three tabs and its submit button. Initialize stores one callback per
 * button and selects the index tab. Each tab handler plays a tap sound, marks its tab selected and
 * runs its callback. The submit handler plays an OK sound and runs its callback without touching
 * the tabs. The selected tab is the only one of the three whose isEnabled is false.
 */
using System;
using UnityEngine;

/// <summary>
/// 持ちカード画面のメニュー (一覧 / 交換 / 整理 のタブと、交換・整理の決定ボタン)
/// </summary>
public class CardListNavigationMenu : MonoBehaviour
{
    [SerializeField]
    private UIButton indexButton;

    [SerializeField]
    private UIButton exchangeButton;

    [SerializeField]
    private UIButton archiveButton;

    [SerializeField]
    private UIButton submitButton;

    private Action onClickIndex;
    private Action onClickExchange;
    private Action onClickArchive;
    private Action onClickSubmit;

    public void Initialize(Action onClickIndex, Action onClickExchange, Action onClickArchive, Action onClickSubmit)
    {
        this.onClickIndex = onClickIndex;
        this.onClickExchange = onClickExchange;
        this.onClickArchive = onClickArchive;
        this.onClickSubmit = onClickSubmit;
        // Any of the callbacks may be null, because Call skips a null action. A click that comes
        // before Initialize still plays its sound and switches the tab.
        SelectTab(indexButton);
    }

    public void OnClickIndex()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Tap);
        SelectTab(indexButton);
        Call(onClickIndex);
    }

    public void OnClickExchange()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Tap);
        SelectTab(exchangeButton);
        Call(onClickExchange);
    }

    public void OnClickArchive()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Tap);
        SelectTab(archiveButton);
        Call(onClickArchive);
    }

    public void OnClickSubmit()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
        Call(onClickSubmit);
    }

    public void ShowSubmitButton()
    {
        submitButton.TrySetActive(true);
    }

    public void HideSubmitButton()
    {
        submitButton.TrySetActive(false);
    }

    public void EnableSubmitButton()
    {
        // submitButton may be left unassigned in the inspector, and then enabling or disabling it
        // does nothing.
        if (submitButton != null)
        {
            submitButton.isEnabled = true;
        }
    }

    public void DisableSubmitButton()
    {
        if (submitButton != null)
        {
            submitButton.isEnabled = false;
        }
    }

    private void SelectTab(UIButton selectedButton)
    {
        // Only the three tabs take part here, and submitButton's state is left to the Enable and
        // Disable methods. For example, selecting exchangeButton leaves index and archive enabled
        // and exchange disabled. A null selectedButton leaves every assigned tab enabled.
        foreach (var button in new[] { indexButton, exchangeButton, archiveButton })
        {
            if (button != null)
            {
                button.isEnabled = (button != selectedButton);
            }
        }
    }

    private static void Call(Action action)
    {
        if (action != null)
        {
            action();
        }
    }
}
