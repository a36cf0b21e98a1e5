/*
 * Plays the looping background behind a live, tinted by the live's idol type, and opens it with a
 * two-second camera move. PlayBackgroundAnimation sets IsPlayedBackgroundAnimation, which
 * Initialize resets to false, and CloseViews closes the background view.
 */
using GameKit;
using UnityEngine;

public class LiveAudienceAnimator : MonoBehaviour
{
	private class PartsRootName
	{
		public static readonly string BackgroundRed = "misc-background_red";
		public static readonly string BackgroundBlue = "misc-background_blue";
		public static readonly string BackgroundYellow = "misc-background_yellow";
	}

	private class AnimationKey
	{
		public static readonly string ShowBackground = "show_background";
	}

	/// <summary>
	/// Start values for the layer camera: a smaller orthographic size than moveCameraSize, so the
	/// shot begins zoomed in and 30 units down.
	/// </summary>
	private static readonly Vector3 initialCameraPosition = new Vector3(0f, -30f, 0f);
	private static readonly float initialCameraSize = 0.85f;

	private static readonly Vector3 moveCameraPosition = new Vector3(0f, 0f, 0f);
	private static readonly float moveCameraSize = 1.0f;

	private SsAnimationAsset liveAnimationAsset;
	private SsMotionView motionView;

    public bool IsPlayedBackgroundAnimation {get; set;}

	public void Initialize(SsAnimationAsset liveAnimationAsset)
	{
		this.liveAnimationAsset = liveAnimationAsset;
		this.IsPlayedBackgroundAnimation = false;
	}

	public void CloseViews()
	{
		if (this.motionView != null)
		{
			this.motionView.Close();
			this.motionView = null;
		}
	}

	public void PlayBackgroundAnimation(IdolType idolType)
    {
        IsPlayedBackgroundAnimation = true;
        // Blue is the fallback for idol types the switch does not list.
        var prefab = this.liveAnimationAsset.GetRootPrefab(PartsRootName.BackgroundBlue);
        switch (idolType)
        {
            case IdolType.Dance:
                prefab = this.liveAnimationAsset.GetRootPrefab(PartsRootName.BackgroundRed);
                break;

            case IdolType.Vocal:
                prefab = this.liveAnimationAsset.GetRootPrefab(PartsRootName.BackgroundBlue);
                break;

            case IdolType.Perf:
                prefab = this.liveAnimationAsset.GetRootPrefab(PartsRootName.BackgroundYellow);
                break;
        }

        this.motionView = this.ParentController().AddView<SsMotionView> (SsMotionView.Prefab, LayerDefine.LayerDepth.BackGroundLayerL2);
		
		this.motionView.PlayLoop (prefab, Vector3.zero);
		// The camera is placed at the start values right after the loop begins, so the tweens
		// below always start from the same shot.
		this.motionView.Layer.LayerCamera.orthographicSize = initialCameraSize;
		this.motionView.Layer.LayerCamera.transform.localPosition = initialCameraPosition;
		
		// Both tweens run over 2 seconds, zooming out to size 1.0 and moving the camera to the
		// origin together.
		TweenOrthoSize.Begin(this.motionView.Layer.LayerCamera.gameObject, 2f, moveCameraSize);
		TweenXYZ.Add(this.motionView.Layer.LayerCamera.gameObject, 2f, moveCameraPosition);
    }
}
