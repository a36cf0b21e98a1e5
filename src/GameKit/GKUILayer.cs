/*
 * Builds a UI layer: a GameObject under a parent, with its own orthographic Camera and NGUI
 * UICamera. The camera depth follows LayerDepth, so a layer with a higher depth renders after the
 * lower ones. A modal layer also gets a BoxCollider sized to the screen in UIRoot units, which
 * stops touches from reaching the layers below. Destroying the layer raises OnLayerDestroy.
 */
using System;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// Viewを載せるレイヤー
	/// 専用のカメラ(深度 = レイヤー深度)とNGUIのUICameraを持つ
	/// </summary>
	public class GKUILayer : MonoBehaviour
	{
		private Camera layerCamera;
		private UICamera layerNGUICamera;

		public int LayerDepth { get; private set; }

		public Camera LayerCamera
		{
			get { return layerCamera; }
		}

		public UICamera LayerNGUICamera
		{
			get { return layerNGUICamera; }
		}

		internal event Action OnLayerDestroy;

		public static GKUILayer Create(GameObject parent, string layerName, int layerDepth, bool isModal)
		{
			var layerObject = new GameObject(layerName);
			layerObject.transform.parent = parent.transform;
			layerObject.transform.localPosition = Vector3.zero;
			layerObject.transform.localScale = Vector3.one;

			var layer = layerObject.AddComponent<GKUILayer>();

			var cameraObject = new GameObject("Camera");
			cameraObject.transform.parent = layerObject.transform;
			cameraObject.transform.localPosition = Vector3.zero;
			cameraObject.transform.localScale = Vector3.one;
			layer.layerCamera = cameraObject.AddComponent<Camera>();
			// Clears only depth, so the images drawn by lower layers' cameras stay visible
			// underneath.
			layer.layerCamera.clearFlags = CameraClearFlags.Depth;
			layer.layerCamera.orthographic = true;
			layer.layerCamera.orthographicSize = 1.0f;
			layer.layerNGUICamera = cameraObject.AddComponent<UICamera>();

			// SetLayerDepth updates the camera only when it exists, which is why the camera is
			// added first.
			layer.SetLayerDepth(layerDepth);

			if (isModal)
			{
				// 下のレイヤーへのタッチを遮る
				layer.AddFullScreenCollider();
			}

			return layer;
		}

		public void SetLayerDepth(int depth)
		{
			LayerDepth = depth;
			if (layerCamera != null)
			{
				layerCamera.depth = depth;
			}
		}

		public void AddFullScreenCollider()
		{
			var boxCollider = gameObject.GetComponent<BoxCollider>();
			if (boxCollider == null)
			{
				boxCollider = gameObject.AddComponent<BoxCollider>();
			}
			// Example: a UIRoot with activeHeight 720 on a 1920x1080 screen gives a 1280x720
			// collider.
			boxCollider.size = new Vector3(ScreenWidth(), ScreenHeight(), 1.0f);
		}

		private float ScreenHeight()
		{
			var root = FindRoot();
			// Without a UIRoot among the ancestors, the raw pixel height is used.
			return root != null ? root.activeHeight : Screen.height;
		}

		private float ScreenWidth()
		{
			// Keeps the screen's aspect ratio at the UIRoot height. A screen height of zero falls
			// back to the pixel width to avoid dividing by zero.
			return Screen.height > 0 ? ScreenHeight() * Screen.width / Screen.height : Screen.width;
		}

		private UIRoot FindRoot()
		{
			// Walks up from this layer through its parents and takes the nearest UIRoot.
			for (var current = transform; current != null; current = current.parent)
			{
				var root = current.GetComponent<UIRoot>();
				if (root != null)
				{
					return root;
				}
			}
			return null;
		}

		private void OnDestroy()
		{
			if (OnLayerDestroy != null)
			{
				OnLayerDestroy();
			}
		}
	}
}
