/*
 * Wraps the extra-game auto button. A click runs TurnOn, then the OnClickAutoButton handler, then
 * deactivates the button. TurnOn plays a looping "btn_encore" animation at this object's local
 * position and binds it to the button, using the asset stored by Initialize. Hide destroys that
 * animation and deactivates the button.
 */
using UnityEngine;

namespace GameKit
{
	public class LiveExtraGameAutoButton : MonoBehaviour
	{
		[SerializeField]
		private UIButton autoButton;
		
		[SerializeField]
		private SsMotionView uiMotionView;
		
		private SsAnimationAsset liveExtraGameAnimationAsset;

		private GameObject animationObject;
		
		public System.Action OnClickAutoButton
		{
			get;set;
		}

		public void Initialize(SsAnimationAsset liveExtraGameAnimationAsset)
		{
			this.liveExtraGameAnimationAsset = liveExtraGameAnimationAsset;
		}

		private static class PartsRootNames
		{
			public static readonly string AutoButton = "btn_encore";
		}

		private void TurnOn()
		{
			// The stored object makes TurnOn idempotent, so repeated clicks never stack extra
			// looping animations.
			if (animationObject != null)
			{
				return;
			}

			var partsRoot = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.AutoButton);
			// The looping animation is kept so Hide can destroy it later.
			animationObject = uiMotionView.PlayLoop(partsRoot, transform.localPosition);
			animationObject.AddComponent<TransformBinder>().Bind(autoButton.gameObject);
		}

		public void Disable()
		{
			autoButton.isEnabled = false;
		}

		public void Hide()
		{
			if (animationObject != null)
			{
				Destroy(animationObject);
			}

			UIUtil.TrySetActive(autoButton, false);
		}

		public void OnClickButton()
		{
			TurnOn();

			if (OnClickAutoButton != null) 
			{
				OnClickAutoButton();
			}

			UIUtil.TrySetActive(autoButton, false);
		}
	}
}
