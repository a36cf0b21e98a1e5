/*
 * Lets the user write a post for one topic. Initialize clears the input and sets up the
 * placeholder. OnValueChanged keeps the placeholder and the post button in step with the text.
 * OnClickPost asks for confirmation in a dialog and, once confirmed, sends a TopicPostRequest. The
 * view closes only when the server callback runs.
 */
using GameKit;
using UnityEngine;

/// <summary>
/// トピックへの書き込み
/// 入力した文を確認してから投稿する
/// </summary>
public class TopicPostView : TweenView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Topic/TopicPostView"); }
    }

    /// <summary>投稿できる文字数</summary>
    private static readonly int maxLength = 50;

    [SerializeField]
    private InputExtentionConsiderWebGL postInput;

    [SerializeField]
    private UILabel placeHolder;

    [SerializeField]
    private UIButton postButton;

    private Topic topic;

    public void Initialize(Topic topic)
    {
        this.topic = topic;
        postInput.Initialize(string.Empty);
        placeHolder.TrySetText(AppLocalization.Dictionary.TopicPostPlaceHolderText);
        // Called once so the initial empty input shows the placeholder and disables the post
        // button.
        OnValueChanged();
    }

    public void OnValueChanged()
    {
        var isValid = IsValid(postInput.InputValue);
        placeHolder.TrySetActive(string.IsNullOrEmpty(postInput.InputValue));
        if (postButton != null)
        {
            postButton.isEnabled = isValid;
        }
    }

    public void OnClickPost()
    {
        var text = postInput.InputValue;
        // Checked again here, so invalid text never opens the dialog even if the button state is
        // stale.
        if (!IsValid(text))
        {
            return;
        }
        // The text captured at click time is both shown in the dialog and sent. Cancelling does
        // nothing and leaves the view open.
        var dialog = this.ParentController().PresentModalView<DialogView>(DialogView.Prefab, LayerDefine.LayerDepth.AlertDialogLayer);
        dialog.Initialize(AppLocalization.Dictionary.TopicPostComfirmTitle, text, () =>
        {
            var request = new TopicPostRequest(topic.Id, text);
            this.ParentController().CommunicateServer(request, _response =>
            {
                Close();
            });
        }, () => { });
    }

    public void OnClickClose()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Back);
        Close();
    }

    private static bool IsValid(string value)
    {
        return !string.IsNullOrEmpty(value) && value.Length <= maxLength;
    }
}
