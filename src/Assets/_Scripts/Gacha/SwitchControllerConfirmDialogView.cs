/*
 * Dialog that shows a server-supplied message and a button labelled with a destination, and on
 * confirm closes itself and switches to the named controller with its parameters. Cancel only
 * plays a sound and closes.
 */
using GameKit;
using UnityEngine;

/// <summary>
/// サーバーから案内された画面へ移るかを確かめるダイアログ
/// (例: ガチャを引けない時に、ショップなど案内先の画面へ移るボタンを出す)
/// </summary>
public class SwitchControllerConfirmDialogView : TweenView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Common/Dialogs/SwitchControllerConfirmDialogView"); }
    }

    [SerializeField]
    private UILabel message;

    [SerializeField]
    private UILabel switchButtonLabel;

    private string controllerName;
    private ControllerParameter controllerParameter;

    /// <summary>
    /// message を表示し、案内先の画面 (controllerName) へ移るボタンに controllerLabel を付ける
    /// </summary>
    public void Initialize(string message, string controllerLabel, string controllerName, ControllerParameter controllerParameter)
    {
        this.message.TrySetText(message);
        switchButtonLabel.TrySetText(controllerLabel);
        this.controllerName = controllerName;
        this.controllerParameter = controllerParameter;
    }

    public void OnClickSwitchController()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
        // The name and parameters are read into locals before Close, so the switch uses the values
        // held at click time whatever Close does to this view.
        var name = controllerName;
        var parameter = controllerParameter;
        Close();
        // With an empty or null name the button only closes the dialog.
        if (!string.IsNullOrEmpty(name))
        {
            AppApplication.SwitchController(name, parameter);
        }
    }

    public void OnClickCancel()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Back);
        Close();
    }
}
