/*
 * One reward entry in a collabo event list. It binds the reward to its view model and sets the
 * receive button's label, color, enabled state and handler from whether the user has cleared and
 * received that reward. Receiving sends a bonus request, replaces the stored user event data and
 * assets with the response, redraws, and shows a dialog that then runs the caller's callback. For
 * a received story reward the button reads the story instead: it marks any attached
 * UserReleasedStory as read, and afterwards resumes the parent's BGM and moves to the story's next
 * controller or runs ReadCompletion. Initialize must run before UserReleasedStory is set, because
 * the setter redraws using the reward and user data.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CollaboEventPresentScrollViewItem : MonoBehaviour
{
	[SerializeField]
	private CollaboEventPresentViewModel viewModel;
	[SerializeField]
    private GameObject newMark;
    [SerializeField]
    private UIButton receiveButton;
    [SerializeField]
    private UILabel receiveButtonLabel;

    /// <summary>
    /// Optional. When it is set and unread, a received story reward shows the new mark.
    /// </summary>
    private UserReleasedStory userReleasedStory;

    /// <summary>
	/// ユーザーの到達したストーリー管理情報
	/// </summary>
	public UserReleasedStory UserReleasedStory
	{
		get
		{
			return this.userReleasedStory;
		}
		set
		{
			this.userReleasedStory = value;
			// Setting this redraws at once, so Initialize must already have set
			// collaboEventPresent and collaboEventUser.
			UpdateView();
		}
	}

	private CollaboEventPresent collaboEventPresent;
    private CollaboEventUser collaboEventUser;
    private Dictionary<string, Asset> assetMap;
    /// <summary>
    /// Runs from the dialog shown after a successful receive.
    /// </summary>
    private Action callbackAction;
    /// <summary>
    /// Runs after a story finishes, but only when the story names no next controller.
    /// </summary>
    public Action ReadCompletion;

    /// <summary>
    /// クリア済み判定
    /// </summary>
    public bool IsCleared
    {
        get
        {
            // True only when the reward's id is in the map and mapped to true; a missing id counts
            // as not cleared.
            bool announcement = true;
            return this.collaboEventUser.AchievementStatusMap.ContainsKey(this.collaboEventPresent.Id) && 
                this.collaboEventUser.AchievementStatusMap[this.collaboEventPresent.Id] == announcement;
        }
    }

    /// <summary>
    /// 受け取り済み判定
    /// </summary>
    public bool IsReceived
    {
        get
        {
            // The same rule, checked against the received-bonus map.
            bool announcement = true;
            return this.collaboEventUser.ReceivedBonusMap.ContainsKey(this.collaboEventPresent.Id) &&
                    this.collaboEventUser.ReceivedBonusMap[this.collaboEventPresent.Id] == announcement;
        }
    }

    #region Initialize

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    /// <param name="collaboEventPresent">報酬情報</param>
    /// <param name="collaboEventUser">ユーザーのイベント情報</param>
    /// <param name="assetMap">アセット辞書</param>
    /// <param name="callbackAction">受け取り完了時の処理</param>
    public void Initialize(CollaboEventPresent collaboEventPresent, CollaboEventUser collaboEventUser, Dictionary<string, Asset> assetMap, Action callbackAction = null) {
        this.collaboEventPresent = collaboEventPresent;
        this.collaboEventUser = collaboEventUser;
        this.assetMap = assetMap;
        this.callbackAction = callbackAction;
        UpdateView();
    }
    #endregion

    #region UpdateView

    /// <summary>
    /// Updates the view.
    /// </summary>
    private void UpdateView() {
        this.viewModel.BindEntityToView(this.assetMap, this.collaboEventPresent);
        // The new mark starts hidden on every redraw; only the story case below shows it again.
        UIUtil.TrySetActive(this.newMark, false);

        // Not cleared gives a disabled gray button, and cleared but not received gives an enabled
        // yellow receive button. Received gives a disabled blue button, except for story rewards.
        if (this.IsCleared) {
            if (this.IsReceived) {
                switch (this.collaboEventPresent.Content.ContentType) {
                    case Content.Type.Story:
                        // Story閲覧済み
                        UIUtil.TrySetText(this.receiveButtonLabel, AppLocalization.Dictionary.Read);
                        this.receiveButton.isEnabled = true;
                        this.receiveButton.gameObject.GetComponent<NavigationButton>().ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
                        // Swaps the button's click handler from receiving to reading the story.
                        EventDelegate.Remove(this.receiveButton.onClick, this.OnClickReceive);
                        EventDelegate.Add(this.receiveButton.onClick, this.OnClickRead);
                        // ユーザーの到達したストーリー管理情報が未読 かつ アイテム内部にUserReleasedStoryが保持されている場合
                        if (userReleasedStory != null && !userReleasedStory.Readed)
                        {
                            // NewMark表示
                            UIUtil.TrySetActive(newMark, true);
                        }
                        break;
                    default:
                        UIUtil.TrySetText(this.receiveButtonLabel, AppLocalization.Dictionary.RookieMissionReceived);
                        this.receiveButton.isEnabled = false;
                        this.receiveButton.gameObject.GetComponent<NavigationButton>().ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
                        break;
                }
            } else {
                UIUtil.TrySetText(this.receiveButtonLabel, AppLocalization.Dictionary.RookieMissionReceive);
                this.receiveButton.isEnabled = true;
                this.receiveButton.gameObject.GetComponent<NavigationButton>().ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
            }
        } else {
            UIUtil.TrySetText(this.receiveButtonLabel, AppLocalization.Dictionary.RookieMissionNotCleared);
            this.receiveButton.isEnabled = false;
            this.receiveButton.gameObject.GetComponent<NavigationButton>().ChangeButtonType(NavigationButton.ButtonType.SmallGray);
        }
    }

    /// <summary>
    /// 受け取りボタン押下処理
    /// </summary>
    public void OnClickReceive()
    {
        // The event id and the reward id tell the server which bonus to receive.
        CollaboEventReceiveBonusRequest request = new CollaboEventReceiveBonusRequest(this.collaboEventPresent.CollaboEventId, this.collaboEventPresent.Id);
        this.ParentController().CommunicateServer(request, (ServerResponse _response) => {
            CollaboEventReceiveBonusResponse response = _response as CollaboEventReceiveBonusResponse;
            // The response's user data and assets replace the stored ones before the redraw, so
            // the button shows the received state.
            this.collaboEventUser = response.CollaboEventUser;
            this.assetMap = response.AssetDictionary;
            UpdateView();

            string dialogMessage = AppLocalization.Dictionary.RookieMissionSendPresentListMessage;
            // A non-empty AppMessage in the response replaces the default present-list message.
            if (!string.IsNullOrEmpty(response.AppMessage)) {
                // コントローラーから指定があった場合はそのメッセージを使用する
                dialogMessage = response.AppMessage;
            }

            // The caller's callback is passed to the dialog and runs only from it, after this item
            // has redrawn.
            this.ParentController().ShowDialogView(dialogMessage, null, () => {
                    if (this.callbackAction != null) {
                        this.callbackAction();
                    }
            }, null, true, false, false);
        });
    }
    #endregion

    #region Story Content
    /// <summary>
    /// ストーリー閲覧ボタン押下処理
    /// </summary>
    public void OnClickRead()
    {
        Story story = this.collaboEventPresent.Content.Story;
        // A content without a story does nothing; it is not even marked as read.
        if (story == null) {
            return;
        }
        // The story is marked read before the viewer opens, so the redraw hides the new mark.
        if (this.userReleasedStory != null) {
            this.userReleasedStory.Readed = true;
            this.UpdateView();
        }
        var parent = this.ParentController(); // ストーリー終了後のBGM再生メソッド内で参照できるようローカル変数化
        StoryViewer.View(new ControllerParameter{
            { StoryController.ParameterKey.Story, this.collaboEventPresent.Content.Story },
            { StoryViewer.ParameterKey.StoryViewType, StoryViewer.StoryViewType.Normal },
            { StoryViewer.ParameterKey.IsRemoveOnFinish, true },
        }, () => {
            // After the story ends, BGM resumes on the parent. A named next controller takes
            // priority, and ReadCompletion runs only when none is named.
            parent.PlayBGM();
            if (!string.IsNullOrEmpty(story.NextControllerName)) {
                AppApplication.SwitchController(story.NextControllerName, story.NextControllerParameter);
            } else if (ReadCompletion != null) {
                ReadCompletion();
            }
        });
    }
    #endregion
}
