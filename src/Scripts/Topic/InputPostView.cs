/*
 * Input for a topic post. Text is valid when it is non-empty and at most 50 characters. The
 * placeholder shows whenever the text is invalid, which includes text over the limit. Posting
 * opens a confirmation dialog on the alert layer showing the text. Submission happens only on
 * confirm, and cancel does nothing.
 */
using UnityEngine;
using GameKit;

public class InputPostView : InputStringView
{
    [SerializeField] private UILabel placeHolder;
    [SerializeField] private DialogView postConfirmDialogPrefab;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Topic/InputPostView"); }
    }

    protected override bool IsValid(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }
        if (value.Length > 50)
        {
            return false;
        }
        return true;
    }

    public override void OnValueChanged()
    {
        // Placeholder visibility is updated before the base handling runs for the same change.
        placeHolder.TrySetActive(!IsValid(stringInput.InputValue));
        base.OnValueChanged();
    }
    
    public void OnClickPost()
    {
        var dialog = this.ParentController().PresentModalView<DialogView>(postConfirmDialogPrefab.gameObject, LayerDefine.LayerDepth.AlertDialogLayer);
        dialog.Initialize(AppLocalization.Dictionary.TopicPostComfirmTitle, stringInput.InputValue, () =>
        {
            OnClickSubmit();
        }, () => { });
    }
}
