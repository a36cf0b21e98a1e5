/*
 * Looks up the attention root prefab in the given animation asset and plays it once at the
 * position through ssMotionView, calling completion when playback calls back; if the asset has no
 * such root, completion is called at once.
 */
using System;
using UnityEngine;

/// <summary>
/// ミニキャラの上に出す演出 (イベント発生の「！」など)
/// </summary>
public class QuestMiniCharacterEffector : MonoBehaviour
{
	[SerializeField]
	private SsMotionView ssMotionView;

	private class PartsRootNames
	{
		public static readonly string Attension = "ani_attension";
	}

	/// <summary>
	/// キャラの位置にイベント発生の演出を一度再生し、終わったら completion を呼ぶ
	/// </summary>
	public void PlayAttensionEffect(SsAnimationAsset uiAnimationAsset, Vector3 position, Action completion)
	{
		var partsRoot = uiAnimationAsset.GetRootPrefab(PartsRootNames.Attension);
		if (partsRoot == null)
		{
			if (completion != null)
			{
				completion();
			}
			return;
		}
		ssMotionView.PlayOnce(partsRoot, position, true, _go =>
		{
			if (completion != null)
			{
				completion();
			}
		});
	}
}
