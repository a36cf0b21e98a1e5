/*
 * Tutorial overlay that puts a tap area and a looping pointer animation on a guide object and
 * reports taps. Initialize sizes the tap area to the object and binds both the area and the
 * animation so they follow it. On a tap it plays the object's sound and calls the tap action.
 * close() removes the animation view.
 */
using UnityEngine;
using System;

/* タップガイド */
public class TutorialTapGuideView : TweenView
{
	public static GameObject Prefab
	{
		get { return (GameObject)Resources.Load("Prefabs/Tutorial/TutorialTapGuideView"); }
	}

	[SerializeField]
	private UIWidget tapArea;

	SsMotionView motionView;

	public void Initialize(GameObject guideObject, Action<TutorialTapGuideView> tapAction)
	{
		UpdateTapAreaSize(guideObject);

		// タップエリアを移動
		var binder = ComponentUtil.GetComponent<TransformBinder>(tapArea.gameObject);
		binder.Bind(guideObject);

		// アニメーションを移動
		float offsetY = 60f + tapArea.localSize.y * 0.5f * 0.9f;
		motionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 1));
        SsAnimationAsset asset = new SsAnimationAsset();
        asset.Initialize(SsAnimationAsset.AnimationPathes.TapGuide);
        var animationObject = motionView.PlayLoop(asset.GetRootPrefab("tapguide_under"), Vector3.zero);
		ComponentUtil.GetComponent<TransformBinder>(animationObject).Bind(guideObject, new Vector2(0, offsetY));

		// ガイド押下時の処理
		var listener = ComponentUtil.GetComponent<TouchEventListener>(tapArea.gameObject);
		listener.onClick += (go, position) =>
		{
			// タップガイド消去時にSEを鳴らす
			PlayAudio playAudio = guideObject.GetComponent<PlayAudio>();
			if (playAudio != null)
			{
				playAudio.OnClick();
			}

			// チュートリアルを次に進める
			tapAction(this);
		};
	}

	protected override void close()
	{
		motionView.Close();
	}

	void UpdateTapAreaSize(GameObject guideObject)
	{
		var collider = guideObject.GetComponent<BoxCollider>();
		// A BoxCollider takes precedence over a UIWidget and its size is cut to whole units. With
		// neither, the area keeps its size.
		if (collider != null)
		{
			tapArea.SetDimensions((int)collider.size.x, (int)collider.size.y);
			return;
		}

		var widget = guideObject.GetComponent<UIWidget>();
		if (widget != null)
		{
			tapArea.SetDimensions(widget.width, widget.height);
		}
	}
}
