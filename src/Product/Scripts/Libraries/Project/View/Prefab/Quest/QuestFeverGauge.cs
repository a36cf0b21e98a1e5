/*
 * Shows fever progress as a progress bar. During fever it swaps the static background for a
 * looping animation bound to the gauge. Initialize must provide the UI animation asset before
 * StartFever is called.
 */
using UnityEngine;

public class QuestFeverGauge : MonoBehaviour
{
	[SerializeField]
	SsMotionView ssMotionView;
	[SerializeField]
	UISprite gaugeBackground;
	[SerializeField]
	UIProgressBar gauge;

	SsAnimationAsset uiAnimationAsset;
	GameObject feverGaugeBackgroundAnimationObject;

	class PartsRootNames
	{
		public static readonly string
			FeverGauge = "ani_fever_sp";
	}

	public void Initialize(SsAnimationAsset uiAnimationAsset)
	{
		this.uiAnimationAsset = uiAnimationAsset;
	}

	public void UpdateView(int currentValue, int maxValue)
	{
		// Uses float division, so 3 of 10 gives 0.3.
		gauge.value = (float)currentValue/(float)maxValue;
	}

	public void StartFever()
	{
		gaugeBackground.gameObject.SetActive (false);
		// The null check stops repeated StartFever calls from starting a second loop. FinishFever
		// clears the field, so the next fever starts a fresh loop.
		if (feverGaugeBackgroundAnimationObject == null)
		{
			feverGaugeBackgroundAnimationObject = ssMotionView.PlayLoop (uiAnimationAsset.GetRootPrefab (PartsRootNames.FeverGauge), transform.localPosition);
			// Binds the loop to the gauge with a (0, -1.5) offset so it follows the gauge.
			feverGaugeBackgroundAnimationObject
				.AddComponent<TransformBinder>()
				.Bind(gameObject, new Vector2(0, -1.5f));
		}
	}

	public void FinishFever()
	{
		gaugeBackground.gameObject.SetActive (true);
		if (feverGaugeBackgroundAnimationObject != null)
		{
			Destroy (feverGaugeBackgroundAnimationObject);
			feverGaugeBackgroundAnimationObject = null;
		}
	}
}
