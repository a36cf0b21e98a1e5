/*
 * Detail dialog for one road node: what releasing it unlocks, its jewel costs, and whether it can
 * be released by jewels or by coins. Begin fills the dialog from a RoadNodeDetail and keeps the
 * callback, which gets false for a jewel release and true after a confirmed coin release. show
 * adds a black cover and slides the panel in; before the Road tutorial checkpoint is passed it
 * also presents a modal and a tap guide on the release button that triggers the release. Close
 * reverses the cover fade, slides out, then closes the cover and the view. OnClickSkill opens at
 * most one skill comparison view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using UniRx;

public class RoadNodeDialogView : PlainView
{
	[SerializeField]
	private GameObject nodeDialogPanel;
	[SerializeField]
	private UISprite nodeDialogSprite;
	[SerializeField]
	private ParameterUpView ParameterUp;
	[SerializeField]
	private UILabel ReleaseDescription;
	[SerializeField]
	private UILabel ReleaseDescriptionSub;
	[SerializeField]
	private UILabel Notification;
	[SerializeField]
	private UILabel ErrorMessage;
	[SerializeField]
	private UILabel ErrorDescription;
	[SerializeField]
	private NavigationButton ButtonRelease;
	[SerializeField]
	private NavigationButton ButtonCoinRelease;
	[SerializeField]
	private UILabel CoinReleaseLabel;
	[SerializeField]
	private UILabel CoinLabel;
	[SerializeField]
	private List<CostJewelView> costs;
	[SerializeField]
	private UILabel unlockContentsTitle;
	[SerializeField]
	private UISprite unlockContentsSprite;
	[SerializeField]
	private UIButton moreDescButton;

	private Action<bool> mTappedActionRelease;
	private int coinCost = 0;
	BlackCoverView blackCoverView;
	SkillCompareView skillCompareView;
	RoadNodeDetail currentNodeDetail;

	protected override void show()
	{
		// Close calls Fade on this cover with the two opacity values swapped.
		blackCoverView = this.ParentController().AddView<BlackCoverView>(BlackCoverView.Prefab, LayerDefine.LayerDepth.UILayerL6);
		blackCoverView.Fade(0.2f, 0.0f, 0.5f, null);
        PlainView plainView = null;
        if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Road))
        {
            // This modal is kept in plainView so the tap-guide handler can close it.
            plainView = this.ParentController().PresentModalView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.ModalLayerL8);
        }

        nodeDialogPanel.gameObject.transform.localPosition = TweenView.OffScreenPoint.Right;
		float screenWidth = GetComponent<UIRect>().GetWidth();
		float baseOfs = screenWidth * 0.5f - nodeDialogSprite.GetWidth() * 0.5f;
		var targetPosition = new Vector3(baseOfs, 0f);

		TweenUtil.MoveTo(nodeDialogPanel.gameObject, targetPosition, 0.1f, iTween.EaseType.linear, () =>
		{
			if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Road))
			{
				// Waits one frame after the slide-in, then guides a tap on ButtonRelease; the tap
				// closes the guide and the modal and calls onTapRelease, so Begin must already
				// have stored the callback.
				Observable.ReturnUnit().DelayFrame(1).SelectMany(_ => TutorialConductor.ViewTapGuideAsObservable(ButtonRelease)).Subscribe(_view =>
				{
					_view.Close();
					plainView.Close();
					onTapRelease();
				});
			}
		});
	}

	public override void Close()
	{
		// Close may run when show never created the cover.
		if(blackCoverView != null)
		{
			blackCoverView.Fade(0.1f, 0.5f, 0.0f, null);
		}
		TweenUtil.MoveTo(nodeDialogPanel.gameObject, TweenView.OffScreenPoint.Right, 0.1f, iTween.EaseType.linear, () =>
		{
			if(blackCoverView != null)
			{
				blackCoverView.Close();
			}
			// The view closes only after the slide-out has finished.
			base.Close();
		});
	}

	private void SetUnlockContents(RoadNodeDetail detail)
	{
		// All optional parts are hidden first and the switch turns on only those that fit the
		// node's attribute type.
		unlockContentsSprite.spriteName = detail.node.SpriteName;
		currentNodeDetail = detail;

		unlockContentsSprite.TrySetActive(false);
		ParameterUp.TrySetActive(false);
		ReleaseDescription.TrySetActive(false);
		moreDescButton.TrySetActive(false);

		switch(detail.node.AttributeType)
		{
			case RoadNode.AttributeTypeEnum.DANCE:
				unlockContentsSprite.TrySetActive(true);
				ParameterUp.TrySetActive(true);
				// Shows the card's value before and after, e.g. Dance 1200 with node Value 150
				// shows 1200 and 1350.
				ParameterUp.Initialize(detail.node.AttributeType, detail.userCard.Dance, detail.userCard.Dance + detail.node.Value);
				unlockContentsTitle.TrySetText(AppLocalization.Dictionary.RoadDialogParameterUp);
				break;
			case RoadNode.AttributeTypeEnum.VOCAL:
				unlockContentsSprite.TrySetActive(true);
				ParameterUp.TrySetActive(true);
				ParameterUp.Initialize(detail.node.AttributeType, detail.userCard.Vocal, detail.userCard.Vocal + detail.node.Value);
				unlockContentsTitle.TrySetText(AppLocalization.Dictionary.RoadDialogParameterUp);
				break;
			case RoadNode.AttributeTypeEnum.PERF:
				unlockContentsSprite.TrySetActive(true);
				ParameterUp.TrySetActive(true);
				ParameterUp.Initialize(detail.node.AttributeType, detail.userCard.Perf, detail.userCard.Perf + detail.node.Value);
				unlockContentsTitle.TrySetText(AppLocalization.Dictionary.RoadDialogParameterUp);
				break;
			case RoadNode.AttributeTypeEnum.EVOLUTION:
				unlockContentsSprite.TrySetActive(true);
				unlockContentsTitle.TrySetText(AppLocalization.Dictionary.RoadDialogUnlockEvolution);
				ReleaseDescription.TrySetActive(true);
				ReleaseDescription.TrySetText(AppLocalization.Dictionary.RoadDialogUnlockEvolutionDescription);
				break;
			case RoadNode.AttributeTypeEnum.COSTUME:
				unlockContentsSprite.TrySetActive(true);
				unlockContentsTitle.TrySetText(AppLocalization.Dictionary.RoadDialogUnlockCostume);
				ReleaseDescription.TrySetActive(true);
				ReleaseDescription.TrySetText(string.Format(AppLocalization.Dictionary.RoadDialogUnlockDescription, detail.node.ContentName));
				break;
			// Skill nodes also show the content description and the more-description button.
			case RoadNode.AttributeTypeEnum.DREFES_SKILL:
				unlockContentsSprite.TrySetActive(true);
				unlockContentsTitle.TrySetText(AppLocalization.Dictionary.RoadDialogUnlockLiveSkill);
				ReleaseDescription.TrySetActive(true);
				ReleaseDescription.TrySetText(string.Format(AppLocalization.Dictionary.RoadDialogUnlockDescription, detail.node.ContentName));
				ReleaseDescriptionSub.TrySetActive(true);
				ReleaseDescriptionSub.TrySetText(detail.node.ContentDescription);
				moreDescButton.TrySetActive(true);
				break;
			case RoadNode.AttributeTypeEnum.LESSON_SKILL:
				unlockContentsSprite.TrySetActive(true);
				unlockContentsTitle.TrySetText(AppLocalization.Dictionary.RoadDialogUnlockLessonSkill);
				ReleaseDescription.TrySetActive(true);
				ReleaseDescription.TrySetText(string.Format(AppLocalization.Dictionary.RoadDialogUnlockDescription, detail.node.ContentName));
				ReleaseDescriptionSub.TrySetActive(true);
				ReleaseDescriptionSub.TrySetText(detail.node.ContentDescription);
				moreDescButton.TrySetActive(true);
				break;
			case RoadNode.AttributeTypeEnum.STORY:
				unlockContentsSprite.TrySetActive(true);
				unlockContentsTitle.TrySetText(AppLocalization.Dictionary.RoadDialogUnlockStory);
				ReleaseDescription.TrySetActive(true);
				ReleaseDescription.TrySetText(string.Format(AppLocalization.Dictionary.RoadDialogUnlockDescription, detail.node.ContentName));
				break;
			case RoadNode.AttributeTypeEnum.VOICE:
				unlockContentsSprite.TrySetActive(true);
				unlockContentsTitle.TrySetText(AppLocalization.Dictionary.RoadDialogUnlockVoice);
				ReleaseDescription.TrySetActive(true);
				ReleaseDescription.TrySetText(string.Format(AppLocalization.Dictionary.RoadDialogUnlockDescription, detail.node.ContentName));
				break;
			case RoadNode.AttributeTypeEnum.BACKGROUND:
				unlockContentsSprite.TrySetActive(true);
				unlockContentsTitle.TrySetText(AppLocalization.Dictionary.RoadDialogUnlockBackground);
				ReleaseDescription.TrySetActive(true);
				ReleaseDescription.TrySetText(string.Format(AppLocalization.Dictionary.RoadDialogUnlockDescription, detail.node.ContentName));
				break;
		}
	}

	private void HideParameterUp()
	{
		// Used for Released nodes, which show no parameter change or release description.
		ParameterUp.gameObject.SetActive(false);
		ReleaseDescription.gameObject.SetActive(false);
	}

	private void SetCostMap(RoadNodeDetail detail)
	{
		// When the node has more costs than slots, an error is logged and the slots are left as
		// they are.
		if(detail.node.JewelCostMap.Count > costs.Count)
		{
			LogUtil.LogError("RoadNodeDialog: too many costs");
			return;
		}

		int i = 0;
		// Slots are filled in the map's enumeration order and the rest hidden, e.g. 2 costs with 4
		// slots fill slots 0 and 1 and hide 2 and 3; roadItemMap must contain every cost key.
		foreach(var pair in detail.node.JewelCostMap)
		{
			costs[i].Initialize(pair.Key, pair.Value, detail.roadItemMap[pair.Key]);
			i++;
		}
		for(; i < costs.Count; i++)
		{
			costs[i].gameObject.SetActive(false);
		}
	}

	public void Begin(RoadNodeDetail detail, Action<bool> onRelease)
	{
		mTappedActionRelease = onRelease;
		CoinLabel.SetText(detail.userCoin);

		// Hidden and Locked are handled alike: the release button is always disabled.
		switch(detail.state)
		{
			case RoadNodeState.Hidden:
			case RoadNodeState.Locked:
				ButtonRelease.DisableButton();
				ButtonRelease.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
				SetUnlockContents(detail);
				SetCostMap(detail);
				Notification.gameObject.SetActive(false);
				// Message priority: level limit first, then an unreleased previous node, else a
				// bare cannot-release message, e.g. RequiredLevel 40 with card level 35 shows the
				// level limit.
				if(detail.node.RequiredLevel.HasValue && detail.node.RequiredLevel.Value > detail.userCard.Level)
				{
					ErrorMessage.text = AppLocalization.Dictionary.RoadDialogCannotRelease;
					ErrorMessage.gameObject.SetActive(true);
					ErrorDescription.text = string.Format(AppLocalization.Dictionary.RoadDialogErrorLevelLimit, detail.node.RequiredLevel);
					ErrorDescription.gameObject.SetActive(true);
				}
				else if(!detail.isNextNode)
				{
					ErrorMessage.text = AppLocalization.Dictionary.RoadDialogCannotRelease;
					ErrorMessage.gameObject.SetActive(true);
					ErrorDescription.text = AppLocalization.Dictionary.RoadDialogPleaseReleasePreviousNode;
					ErrorDescription.gameObject.SetActive(true);
				}
				else
				{
					ErrorMessage.text = AppLocalization.Dictionary.RoadDialogCannotRelease;
					ErrorMessage.gameObject.SetActive(true);
				}
				break;
			case RoadNodeState.Unlocked:
				// The release button is enabled only when detail.available is set.
				if(detail.available)
				{
					ButtonRelease.EnableButton();
					ButtonRelease.ChangeButtonType(NavigationButton.ButtonType.BasicYellow);
				}
				else
				{
					ButtonRelease.DisableButton();
					ButtonRelease.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
				}
				SetUnlockContents(detail);
				SetCostMap(detail);
				if(detail.isNextNode)
				{
					// Enough jewels shows the can-release notice; otherwise a coin release is
					// offered only when the node has a coin cost, else the not-enough-jewels error
					// shows.
					if(detail.isCostSufficient)
					{
						Notification.text = AppLocalization.Dictionary.RoadDialogCanRelease;
						Notification.gameObject.SetActive(true);
					}
					else if(detail.node.CoinCost.HasValue)
					{
						// Kept for the confirmation text in OnTapCoinRelease.
						coinCost = detail.node.CoinCost.Value;
						CoinReleaseLabel.SetText(string.Format(AppLocalization.Dictionary.RoadDialogCoinRelease, detail.node.CoinCost.Value));
						Notification.gameObject.SetActive(false);
						// With too few coins the coin button is still shown but disabled and gray.
						if(detail.userCoin < detail.node.CoinCost.Value)
						{
							ButtonCoinRelease.DisableButton();
							ButtonCoinRelease.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
						}
						ButtonCoinRelease.gameObject.SetActive(true);
					}
					else
					{
						Notification.gameObject.SetActive(false);
						ErrorMessage.text = AppLocalization.Dictionary.RoadDialogErrorNotJewelsSufficient;
						ErrorMessage.gameObject.SetActive(true);
					}
				}
				else
				{
					Notification.gameObject.SetActive(false);
					ErrorMessage.text = AppLocalization.Dictionary.RoadDialogCannotRelease;
					ErrorMessage.gameObject.SetActive(true);
					ErrorDescription.text = AppLocalization.Dictionary.RoadDialogPleaseReleasePreviousNode;
					ErrorDescription.gameObject.SetActive(true);
				}
				break;
			case RoadNodeState.Released:
				// Released nodes only hide the notice, the release button and the parameter parts;
				// unlock contents and costs are not filled.
				Notification.gameObject.SetActive(false);
				ButtonRelease.gameObject.SetActive(false);
				HideParameterUp();
				break;
		}
	}

	public void onTapRelease()
	{
		// False marks a jewel release; Begin must have stored the callback first.
		mTappedActionRelease(false);
	}

	public void OnTapCoinRelease()
	{
		// The callback runs with true only from the confirmation dialog's action, with coinCost
		// set by Begin.
		this.ParentController().ShowDialogView(string.Format(AppLocalization.Dictionary.RoadDialogCoinReleaseConfirm, coinCost), null, () => { mTappedActionRelease(true); } );
	}

	public void OnClickSkill()
	{
		// Only one comparison view exists at a time; the close delegate clears the field so
		// another can open.
		if(skillCompareView != null)
		{
			return;
		}
		// Nothing opens while there is no current user.
		if(UserService.SharedInstance.User != null)
		{
			skillCompareView = this.ParentController().AddView<SkillCompareView>(SkillCompareView.Prefab, LayerDefine.LayerDepth.SecondGameLayerL1);
			skillCompareView.Initialize(currentNodeDetail, nodeDialogPanel.transform.localPosition);
			skillCompareView.AddOnCloseDelegate((UILayerView _layer) =>
			{
				skillCompareView = null;
			});
			var tn = ComponentUtil.GetComponent<TouchNotifier>(skillCompareView.gameObject);
			// Touching the comparison view closes it.
			tn.OnTouch += (Vector2 _pos) =>
			{
				if(skillCompareView != null)
				{
					skillCompareView.Close();
				}
			};
		}
	}
}
