/*
 * Creates objects under a parent and manages a string index on GameObjects. It instantiates
 * prefabs, or builds new GameObjects carrying a component, under a parent; it resets their local
 * position, rotation and scale and copies the parent's layer. It can also reparent an object while
 * keeping its local values. With a null parent, a new object stays at the scene root.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// GameObject の生成と親子付けのユーティリティ
	/// </summary>
	public static class GameObjectUtil
	{
		/// <summary>
		/// プレハブを親の下に生成する (位置・回転・拡縮は初期値、レイヤーは親に合わせる)
		/// </summary>
		public static GameObject CreateGameObject(this GameObject prefab, GameObject parent)
		{
			if (prefab == null)
			{
				return null;
			}
			// The copy starts at the scene root with the prefab's transform, until AttachToParent
			// changes that.
			var gameObject = UnityEngine.Object.Instantiate(prefab);
			if (parent != null)
			{
				AttachToParent(gameObject, parent);
			}
			return gameObject;
		}

		/// <summary>
		/// コンポーネントを持つ空の GameObject を親の下に生成する
		/// </summary>
		public static T CreateGameObject<T>(GameObject parent) where T : Component
		{
			return CreateGameObject<T>(parent, typeof(T).Name);
		}

		/// <summary>
		/// コンポーネントを持つ名前付きの空の GameObject を親の下に生成する
		/// </summary>
		public static T CreateGameObject<T>(GameObject parent, string name) where T : Component
		{
			var gameObject = new GameObject(name);
			if (parent != null)
			{
				AttachToParent(gameObject, parent);
			}
			return gameObject.AddComponent<T>();
		}

		/// <summary>
		/// ローカルの位置・回転・拡縮を保ったまま親を付け替える
		/// </summary>
		public static void BelongToParentGameObject(this GameObject child, GameObject parent)
		{
			if (child == null)
			{
				return;
			}
			var t = child.transform;
			var localPosition = t.localPosition;
			var localRotation = t.localRotation;
			var localScale = t.localScale;
			// Assigning parent preserves the world transform, so the saved local values are
			// written back afterwards.
			t.parent = (parent != null) ? parent.transform : null;
			t.localPosition = localPosition;
			t.localRotation = localRotation;
			t.localScale = localScale;
			if (parent != null)
			{
				// The layer is copied only when there is a parent; detaching leaves the child's
				// layer as it was.
				child.layer = parent.layer;
			}
		}

		/// <summary>
		/// GameObject に文字列の目印を付ける
		/// </summary>
		public static void SetIndex(this GameObject gameObject, string index)
		{
			if (gameObject == null)
			{
				return;
			}
			ComponentUtil.GetComponent<GameObjectIndex>(gameObject).Index = index;
		}

		/// <summary>
		/// SetIndex で付けた目印 (無ければ空文字)
		/// </summary>
		public static string GetIndex(this GameObject gameObject)
		{
			if (gameObject == null)
			{
				return string.Empty;
			}
			var holder = gameObject.GetComponent<GameObjectIndex>();
			// A missing component and a null index both read as empty, so an unset index cannot be
			// told apart from an empty one.
			return (holder == null || holder.Index == null) ? string.Empty : holder.Index;
		}

		private static void AttachToParent(GameObject gameObject, GameObject parent)
		{
			var t = gameObject.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			// Copying the layer keeps the child visible to the same layer-masked cameras as its
			// parent.
			gameObject.layer = parent.layer;
		}
	}
}
