/*
 * Plays a fortune sequence of SpriteStudio animations in one motion view: an opening, a previous
 * result with a requester comment bubble, and a result. Initialize must run first, since it loads
 * the animation asset from the asset map and creates the SsMotionView that every Play method and
 * CloseAnimation use. Each Play method starts a one-shot animation and reports its end through the
 * completion action. PlayOpening and PlayPreviousResult also register named callbacks that the
 * animation fires at set points, to play sound or voice and to show or hide the comment.
 */
using System;
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventFortuneAnimator : MonoBehaviour
{
	/// <summary>
	/// Node in the animation whose transform the comment bubble follows.
	/// </summary>
	class ObjectName
	{
		public static readonly string RequesterVoice = "s2_pic-balloon";
	}

	/// <summary>
	/// Keys matched against callback events placed in the animation data; the appear key is used by
	/// both the opening and the previous-result animation.
	/// </summary>
	class CallbackKey
	{
		public static readonly string AppearRequesterVoice = "appear_requester_voice";
		public static readonly string DisappearRequesterVoice = "stop_requester_voice";
	}

	/// <summary>
	/// Material texture slots whose image is replaced by the previous-result character image.
	/// </summary>
	class TextureName
	{
		public static readonly string Requester1 = "replace-requester1";
		public static readonly string Requester2 = "replace-requester2";
		public static readonly string Requester3 = "replace-requester3";
	}

	/// <summary>
	/// Kept from Initialize so PlayPreviousResult can look up the character image texture.
	/// </summary>
	Dictionary<string, Asset> assets;
	SsAnimationAsset animationAsset;

	SsMotionView ssMotionView;

	public void Initialize(string animationAssetCode, Dictionary<string, Asset> assets)
	{
		this.assets = assets;
		animationAsset = new SsAnimationAsset();
		animationAsset.Initialize(assets.Asset(animationAssetCode));

		// The view is added to the parent controller on the second UI layer; CloseAnimation closes
		// it.
		ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.SecondUILayerL1);
	}

	public void PlayOpening(string openingAnimationName, string openingFortuneSeAssetCode, Action completion)
	{
		Script_SpriteStudio_Root animationPrefab = animationAsset.GetRootPrefab(openingAnimationName);
		var go = ssMotionView.PlayOnce(animationPrefab, Vector3.zero, true, _go =>
		{
			if (completion != null)
			{
				completion();
			}
		});

		// The opening sound plays when the animation reaches the appear callback, not when
		// playback starts.
		var dic = new Dictionary<string, Action>();

		dic.Add(CallbackKey.AppearRequesterVoice, () =>
		{
			GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(this.name, openingFortuneSeAssetCode, AudioPlayService.AudioLayerType.SE);
		});

		SsMotionUtil.SetCallBack(go, dic);
	}

	public void PlayPreviousResult(string previousResultAnimationName, string previousResultCharacterImageAssetCode, Voice previousResultVoice, Action completion)
	{
		// The comment view is created hidden, shown only between the animation's appear and stop
		// callbacks, and closed when the animation ends.
		var commentView = this.ParentController().AddView<SingleCommentView>(SingleCommentView.Prefab, LayerDefine.LayerDepth.SecondUILayerL2);
		commentView.Initialize(previousResultVoice.Comment);
		UIUtil.TrySetActive(commentView.Comment, false);

		Script_SpriteStudio_Root animationPrefab = animationAsset.GetRootPrefab(previousResultAnimationName);
		var go = ssMotionView.PlayOnce(animationPrefab, Vector3.zero, false, _go =>
		{
			if (commentView != null)
			{
				commentView.Close();
			}

			if (completion != null)
			{
				completion();
			}
		});

		var nameObjectMap = SsMotionUtil.GetNameObjectMap(go);

		// Binding the bubble to the balloon node makes it follow that node as the animation moves
		// it.
		commentView.Comment.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectName.RequesterVoice]);

		var animationRoot = go.GetComponentInChildren<Script_SpriteStudio_Root>();
		// All three requester slots get the same image, so one character appears in each.
		SsMotionUtil.SetMaterialTexture(animationRoot, TextureName.Requester1, assets, previousResultCharacterImageAssetCode);
		SsMotionUtil.SetMaterialTexture(animationRoot, TextureName.Requester2, assets, previousResultCharacterImageAssetCode);
		SsMotionUtil.SetMaterialTexture(animationRoot, TextureName.Requester3, assets, previousResultCharacterImageAssetCode);

		var dic = new Dictionary<string, Action>();

		dic.Add(CallbackKey.AppearRequesterVoice, () =>
		{
			UIUtil.TrySetActive(commentView.Comment, true);
			GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(this.name, previousResultVoice.AssetCode, AudioPlayService.AudioLayerType.Voice);
		});

		dic.Add(CallbackKey.DisappearRequesterVoice, () =>
		{
			UIUtil.TrySetActive(commentView.Comment, false);
		});

		SsMotionUtil.SetCallBack(go, dic);
	}

	/// <summary>
	/// No callbacks are registered here, so only the completion action runs.
	/// </summary>
	public void PlayResult(string resultAnimationName, Action completion)
	{
		Script_SpriteStudio_Root animationPrefab = animationAsset.GetRootPrefab(resultAnimationName);
		var go = ssMotionView.PlayOnce(animationPrefab, Vector3.zero, false, _go =>
		{
			if (completion != null)
			{
				completion();
			}
		});
	}

	/// <summary>
	/// Does nothing when Initialize has not created the view.
	/// </summary>
	public void CloseAnimation()
	{
		if (ssMotionView != null)
		{
			ssMotionView.Close();
		}
	}
}
