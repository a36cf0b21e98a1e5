/*
 * Plays a one-shot fever start or fever finish effect from the fever animation asset, which is
 * fetched through PreloadAssetService on every call. When the animation ends, the asset is
 * released with ReleaseLater, and only after that is the caller's completion invoked.
 */
using UnityEngine;
using System;
using GameKit;

public class QuestFeverEffector : MonoBehaviour 
{
	[SerializeField]
	SsMotionView ssMotionView;

	class PartsRootNames
	{
		public static readonly string
			FeverStart = "ani_fever_eff",
			FeverFinish = "ani_fever_end_eff";
	}

	public void PlayFeverStartEffect(Action completion)
	{
		PlayEffect (PartsRootNames.FeverStart, completion);
	}

	public void PlayFeverFinishEffect(Action completion)
	{
		PlayEffect (PartsRootNames.FeverFinish, completion);
	}

	void PlayEffect(string name, Action completion)
	{
		Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationFever, delegate(Asset _asset) {
			GameObject eventObject = _asset.GetObject<GameObject> (name);
			ssMotionView.PlayOnce(eventObject.GetComponent<Script_SpriteStudio_Root>(), Vector3.zero, true, delegate (GameObject _obj) {
				Service<AssetReleaseService>.SharedInstance.ReleaseLater(_asset, delegate {
					completion.Invoke ();
				});
			});
		});
	}
}
