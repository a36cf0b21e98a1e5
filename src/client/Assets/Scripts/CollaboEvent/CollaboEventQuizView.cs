/*
 * Quiz popup for a collaboration event. PlayAnimation hides the popup, plays an opening cut-in one
 * layer above it and reveals the popup when the cut-in fires its appear callback. OnClickAnswer
 * runs three steps in order through an action chain: send the typed answer to the server and keep
 * the response, play the correct or incorrect animation two layers above, then close on a correct
 * answer or clear the field and show any hint. The send button stays disabled while the input is
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using GameKit;

public class CollaboEventQuizView : TweenView
{
	#region AssetCode

	/// <summary>
	/// Asset codes looked up in asset dictionaries to load the cut-in animations.
	/// </summary>
	class AnimationAssetCode
	{
		public static readonly string ShowQuiz = "animation_question_open";
		public static readonly string ShowAnswerQuiz = "animation_question_answer";
	}

	/// <summary>
	/// Root part names inside the animation assets, selecting which clip plays.
	/// </summary>
	class PartsRootName
	{
		public static readonly string ShowQuiz = "question_open";
		public static readonly string CorrectQuiz = "answer";
		public static readonly string FailQuiz = "incorrect_answer";
	}

	/// <summary>
	/// Key under which the opening animation's callback is registered.
	/// </summary>
	class CallbackKey
	{
		public static readonly string AppearPopup = "appear_popup";
	}

	#endregion

	#region Property

	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/CollaboEvent/CollaboEventQuizView");
		}
	}

	public CollaboEventAnsweQuizResponse CollaboEventAnsweQuizResponse
	{
		get
		{
			return this.response;
		}
	}

	#endregion

	// @file tCollaboQuizPopup.prefab
	#region serialize

	[SerializeField]
	CollaboEventQuizViewModel viewModel;

	[SerializeField]
	UIInput answer;
	[SerializeField]
	UILabel placeHolder;

	[SerializeField]
	NavigationButton sendButton;

	#endregion

	#region field

	private CollaboEvent collaboEvent;
	private CollaboEventQuiz collaboEventQuiz;
	private Dictionary<string, Asset> assetMap;
	private CollaboEventAnsweQuizResponse response;
	private SsMotionView ssMotionView;

	#endregion

	#region register method

	public void Initialize(CollaboEvent collaboEvent, CollaboEventQuiz collaboEventQuiz, Dictionary<string, Asset> assetMap)
	{
		this.collaboEvent = collaboEvent;
		this.collaboEventQuiz = collaboEventQuiz;
		this.assetMap = assetMap;

		this.viewModel.BindEntityToView(assetMap, collaboEventQuiz);
		this.InitializeAnswerField();
	}

	public void PlayAnimation()
	{
		UIUtil.TrySetActive(this, false);

		var ssAnimationAsset = new SsAnimationAsset();
		// The opening animation comes from the asset map given at Initialize, so Initialize must
		// run first.
		ssAnimationAsset.Initialize(assetMap.Asset(AnimationAssetCode.ShowQuiz));

		// Stored in a field so close can shut the cut-in along with the popup.
		this.ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 1));

		var cutIn = this.ssMotionView.PlayOnce(ssAnimationAsset.GetRootPrefab(PartsRootName.ShowQuiz), Vector3.zero);
		var dictionary = new Dictionary<string, Action>();
		dictionary.Add(CallbackKey.AppearPopup, () =>
		{
			UIUtil.TrySetActive(this, true);
			this.Show();
		});
		SsMotionUtil.SetCallBack(cutIn, dictionary);
	}

	#endregion

	#region Method

	/// <summary>
	/// Empties the input and calls OnChangeAnswer directly so the button and placeholder match the
	/// empty text.
	/// </summary>
	void InitializeAnswerField()
	{
		this.answer.value = string.Empty;
		this.OnChangeAnswer();
	}

	#endregion

	#region event handler

	public void OnChangeAnswer()
	{
		// Any character counts, so an input of a single space still enables sending.
		if (this.answer.value.Length > 0)
		{
			this.sendButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
			this.sendButton.EnableButton();

			UIUtil.TrySetActive(this.placeHolder, false);
		}
		else
		{
			this.sendButton.ChangeButtonType(NavigationButton.ButtonType.SmallGray);
			this.sendButton.DisableButton();

			UIUtil.TrySetActive(this.placeHolder, true);
		}
	}

	public void OnClickAnswer()
	{
		// Each step waits for its completion callback, so the animation reads response only after
		// the server reply has been stored.
		ActionChainManager.Create(this.gameObject)
			.Add((_completion) =>
			{
				var request = new CollaboEventAnsweQuizRequest(this.collaboEventQuiz.CollaboEventId, this.collaboEventQuiz.Id, this.answer.value);

				this.ParentController().CommunicateServer(request, (_response) =>
				{
					this.response = _response as CollaboEventAnsweQuizResponse;
					_completion();
				});
			})
			.Add((_comletion) =>
			{
				var ssAnimationAsset = new SsAnimationAsset();
				// The answer animation is loaded from the response's asset dictionary, not the one
				// given at Initialize.
				ssAnimationAsset.Initialize(this.response.AssetDictionary.Asset(AnimationAssetCode.ShowAnswerQuiz));

				var ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 2));
				var partsRootName = PartsRootName.FailQuiz;
				if (this.response.Corrected)
				{
					partsRootName = PartsRootName.CorrectQuiz;
				}

				ssMotionView.PlayOnce(ssAnimationAsset.GetRootPrefab(partsRootName), Vector3.zero, true, (_go) =>
				{
					_comletion();
				});
			})
			.Add(() =>
			{
				if (this.response.Corrected)
				{
					this.Close();
				}
				else
				{
					// A wrong answer empties the input, which disables the send button again.
					this.InitializeAnswerField();

					if (!string.IsNullOrEmpty(this.collaboEventQuiz.Hint))
					{
						this.ParentController().ShowDialogView(this.collaboEventQuiz.Hint, null, null);
					}
				}
			})
			.Execute();
	}

	/// <summary>
	/// Closes only the opening cut-in view; the answer animation view is not kept in a field.
	/// </summary>
	protected override void close()
	{
		if (this.ssMotionView != null)
		{
			this.ssMotionView.Close();
		}
	}

	#endregion
}
