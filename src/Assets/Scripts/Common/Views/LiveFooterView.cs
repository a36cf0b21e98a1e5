/*
 * Plays a looping speaker animation twice in a separate motion view, one copy bound to each
 * speaker object, and can scroll the message label between two anchors. Closing this view also
 * closes that motion view.
 */
using UnityEngine;

public class LiveFooterView : PlainView
{
    static readonly string speakerPartsRootName = "live_speaker";

	[SerializeField] GameObject leftSpeaker;
	[SerializeField] GameObject rightSpeaker;
	[SerializeField] GameObject leftMessageObject;
	[SerializeField] GameObject rightMessageObject;
	[SerializeField] public UILabel MessageLabel;

	SsMotionView ssMotionView;

	public static GameObject Prefab {
		get {
			return Resources.Load<GameObject>("Prefabs/Common/LiveFooterView");
		}
	}

	public void Initialize(SsAnimationAsset liveSpeakerAnimationAsset, bool scrollMessage = true)
	{
		var rootPrefab = liveSpeakerAnimationAsset.GetRootPrefab(speakerPartsRootName);
		// The motion view sits one layer depth above this footer, so the speakers draw over it.
		ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 1);
		var leftSpeakerAnimation = ssMotionView.PlayLoop(rootPrefab, Vector3.zero);
		// TransformBinder makes the looping animation follow the left speaker's transform.
		leftSpeakerAnimation.AddComponent<TransformBinder>().Bind(leftSpeaker.gameObject);
		
		var rightSpeakerAnimation = ssMotionView.PlayLoop(rootPrefab, Vector3.zero);
		rightSpeakerAnimation.AddComponent<TransformBinder>().Bind(rightSpeaker.gameObject);

		// The numbers passed to the scroll function are kept exactly as they are written here.
		if (scrollMessage) {
			var functionScroll = NGUITools.AddMissingComponent<ScrollLabelFunction>(gameObject);
			functionScroll.Initialize(leftMessageObject, rightMessageObject, MessageLabel,
			                          0.3f, 2f);
		}
	}

	protected override void close()
	{
		if (ssMotionView != null) {
			ssMotionView.Close();
		}
	}
}
