/*
 * Full-area tap catcher that reports each click, converted to world position, to a callback;
 * Initialize must run before Enable or Disable.
 */
using UnityEngine;
using System;
using GameKit;

public class Live2DTapView : PlainView
{
	TouchEventListener touchEventListener;

	public static GameObject Prefab {
		get {
			return Resources.Load<GameObject>("Prefabs/Common/Live2DTapView");
		}
	}

	public void Initialize(Action<Vector2> onTap)
	{
		touchEventListener = TouchEventListener.Get(gameObject);
		// Every call to Initialize adds another handler, so calling it twice fires the callback
		// twice per tap.
		touchEventListener.onClick += delegate(GameObject _go, Vector2 _position) {
			if (onTap != null) {
				onTap(GameKit.PositionUtil.ConvertPositionLocalToWorld(_position, gameObject));
			}
		};
	}

	public void Enable()
	{
		touchEventListener.enabled = true;
	}

	public void Disable()
	{
		touchEventListener.enabled = false;
	}

	public void Move(float x)
	{
		gameObject.LocalPositionAtX(x);
	}
}
