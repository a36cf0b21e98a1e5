/*
 * A takeover screen that shows the player's takeover code, registers a password for it on the
 * server, and copies the code to the clipboard.
 */
using GameKit;
using UnityEngine;
using LS = AppLocalization;

public class TakeOverSendKeyInfoView : TakeOverViewBase
{
    //
    // Property
    //
    public static GameObject    Prefab  { get { return Resources.Load<GameObject>("Prefabs/Setting/TakeOverSendKeyInfoView"); } }

    //
    // public
    //
    public void Initialize(string takeOverCode)
    {
        UIUtil.TrySetText(this.takeOverCodeLabel, takeOverCode);
    }

    public void OnClickPassword()
    {
        // On success, the registered view opens one layer depth above this one with the code and
        // password, and closing it also closes this view.
        this.ParentController().CommunicateServer(new TakeOverByCodeSettingUpdateRequest(this.password.value), _response =>
        {
            var layer = this.ParentController().PresentModalView<TakeOverRegisterdView>(TakeOverRegisterdView.Prefab, (LayerDefine.LayerDepth)(this.Layer.LayerDepth + 1));
            layer.Initialize(this.takeOverCodeLabel.text, this.password.value);
            layer.AddOnCloseDelegate(_layer => this.Close());
        });
    }

    public void OnClickCopyCode()
    {
        // The label text is copied exactly as shown, and a dialog then confirms the copy.
        NativeUtil.SetClipboard(this.takeOverCodeLabel.text);

        this.ParentController().ShowDialogView(LS.Dictionary.SettingsFinishedCopyTakeOverCodeMessage);
    }
}
