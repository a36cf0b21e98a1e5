/*
 * Blinks a UISprite by flipping its alpha between 1 and 0 every interval seconds, counted by a
 * per-frame timer.
 */
using UnityEngine;

namespace GameKit
{
	[RequireComponent(typeof(UISprite))]
	public class BlinkSpriteFunction:MonoBehaviour
	{
		[SerializeField] UISprite sprite;
		[SerializeField] float interval = 0.4f;
		float tmpInterval;
		bool isShow = true;


		void Awake ()
		{

			if (sprite == null) {
				sprite = GetComponent<UISprite> ();
			}

			// The sprite counts as shown only if alpha is exactly 1, so with alpha 0.5 the first
			// toggle sets it to 1.
			isShow = sprite.color.a == 1f;
		}

		public void Toggle ()
		{
			isShow = !isShow;
			Color c = sprite.color;
			c.a = isShow ? 1 : 0;
			sprite.color = c; 
		}

		void Update ()
		{
			tmpInterval += Time.deltaTime;

			if (tmpInterval >= interval) {
				Toggle ();
				tmpInterval = 0;
			}
		}
	}
}
