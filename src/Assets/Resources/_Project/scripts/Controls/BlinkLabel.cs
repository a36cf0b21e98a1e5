/*
 * Makes a UILabel blink by swapping its text between blank and the saved original each time an
 * added CallBackPerInterval component fires; callers start and stop it with StartAnimating and
 * StopAnimating.
 */
using UnityEngine;

namespace GameKit
{
	[RequireComponent(typeof(UILabel))]
	public class BlinkLabelFunction : MonoBehaviour
	{
		CallBackPerInterval callbackPerInterval;
		UILabel label;
		string text;

		void Awake ()
		{
			if (label == null) {
				label = GetComponent<UILabel> ();
			}

			// The original text is saved before blanking, so the label starts hidden and the
			// toggle can restore it; if the saved text is empty, the label stays empty.
			text = label.text;
			label.text = string.Empty;
			
			callbackPerInterval = gameObject.AddComponent<CallBackPerInterval> ();
			callbackPerInterval.Callback = doPerInterval;
		}

		void Start ()
		{
		}

		void Update ()
		{
		}

		public void doPerInterval ()
		{
			if (string.IsNullOrEmpty (label.text)) {
				label.text = text;
			} else {
				label.text = string.Empty;
			}
		}

		public void StartAnimating (float interval)
		{
			// The timer's accumulated time is not reset here, so a restart can fire sooner than a
			// full interval.
			callbackPerInterval.Interval = interval;
			callbackPerInterval.Doing = true;
		}

		public void StopAnimating ()
		{
			callbackPerInterval.Doing = false;
		}
	}
}
