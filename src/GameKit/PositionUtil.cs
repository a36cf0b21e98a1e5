/*
 * Extension methods that overwrite or shift single components of a GameObject's local position,
 * each doing nothing for a null object. They also convert points between world space and a layer's
 * local space through the layer's transform. The conversions return Vector2, so the result's z is
 * dropped, and with a null layer the input is returned with only its x and y.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// ローカル位置の変更と、レイヤーのローカル座標・ワールド座標の変換
	/// </summary>
	public static class PositionUtil
	{
		public static void LocalPositionAtXY(this GameObject gameObject, float x, float y)
		{
			if (gameObject == null)
			{
				return;
			}
			var position = gameObject.transform.localPosition;
			// Only x and y change; z stays as it was.
			gameObject.transform.localPosition = new Vector3(x, y, position.z);
		}

		public static void LocalPositionAtX(this GameObject gameObject, float x)
		{
			if (gameObject == null)
			{
				return;
			}
			var position = gameObject.transform.localPosition;
			gameObject.transform.localPosition = new Vector3(x, position.y, position.z);
		}

		public static void LocalPositionAtY(this GameObject gameObject, float y)
		{
			if (gameObject == null)
			{
				return;
			}
			var position = gameObject.transform.localPosition;
			gameObject.transform.localPosition = new Vector3(position.x, y, position.z);
		}

		public static void LocalPositionAtZ(this GameObject gameObject, float z)
		{
			if (gameObject == null)
			{
				return;
			}
			var position = gameObject.transform.localPosition;
			gameObject.transform.localPosition = new Vector3(position.x, position.y, z);
		}

		public static void AddLocalPositionX(this GameObject gameObject, float x)
		{
			if (gameObject == null)
			{
				return;
			}
			// Relative to the current value; for example, adding 10 to an x of 5 gives 15.
			gameObject.transform.localPosition += new Vector3(x, 0f, 0f);
		}

		public static void AddLocalPositionY(this GameObject gameObject, float y)
		{
			if (gameObject == null)
			{
				return;
			}
			gameObject.transform.localPosition += new Vector3(0f, y, 0f);
		}

		/// <summary>
		/// ワールド座標をレイヤーのローカル座標に変換する
		/// </summary>
		public static Vector2 ConvertPositionWorldToLocal(this Vector2 worldPosition, GameObject layer)
		{
			// The point is widened with z 0 before conversion.
			return ConvertPositionWorldToLocal((Vector3)worldPosition, layer);
		}

		/// <summary>
		/// ワールド座標をレイヤーのローカル座標に変換する
		/// </summary>
		public static Vector2 ConvertPositionWorldToLocal(this Vector3 worldPosition, GameObject layer)
		{
			if (layer == null)
			{
				return worldPosition;
			}
			// InverseTransformPoint accounts for the layer's position, rotation and scale.
			return layer.transform.InverseTransformPoint(worldPosition);
		}

		/// <summary>
		/// レイヤーのローカル座標をワールド座標に変換する
		/// </summary>
		public static Vector2 ConvertPositionLocalToWorld(this Vector2 localPosition, GameObject layer)
		{
			if (layer == null)
			{
				return localPosition;
			}
			// The local point is taken with z 0, and the world z is discarded.
			return layer.transform.TransformPoint(localPosition);
		}
	}
}
