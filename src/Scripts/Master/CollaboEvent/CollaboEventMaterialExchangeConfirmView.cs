/*
 * Shows a confirmation dialog for exchanging materials for one collab event present: the present's
 * content, a title, a message and the confirm text from the user's receive button status for that
 * present. The given action runs on submit.
 */
using System;
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventMaterialExchangeConfirmView : TweenView
{
	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/CollaboEvent/CollaboEventMaterialExchangeConfirmView");
		}
	}

	[SerializeField]
	ContentViewModel contentViewModel;
	[SerializeField]
	UILabel title;
	[SerializeField]
	UILabel message;
	[SerializeField]
	UILabel remainCountMessage;

	Action onSubmit;

	public void Initialize(
		string title,
		string message,
		CollaboEventPresent collaboEventPresent,
		CollaboEventUser collaboEventUser,
		Dictionary<string, Asset> assetDictionary,
		Action onSubmit)
	{
		contentViewModel.BindEntityToView(assetDictionary, collaboEventPresent.Content);
		UIUtil.TrySetText(this.title, title);
		UIUtil.TrySetText(this.message, message);

		// Stays empty when the user has no status entry for this present, which clears the label.
		var text = string.Empty;
		var receiveButtonStatus = collaboEventUser.ReceiveButtonStatusMap.Get(collaboEventPresent.Id);
		if (receiveButtonStatus != null)
		{
			text = receiveButtonStatus.ConfirmText;
		}
		UIUtil.TrySetText(remainCountMessage, text);

		this.onSubmit = onSubmit;
	}

	/// <summary>
	/// Does nothing when no submit action was given.
	/// </summary>
	public void OnClickSubmit()
	{
		if (onSubmit != null)
		{
			onSubmit();
		}
	}
}
