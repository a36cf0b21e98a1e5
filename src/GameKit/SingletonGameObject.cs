/*
 * Caches one component of type T in a static field, filled lazily by FindObjectOfType;
 * SharedInstance creates a new GameObject named after T when none is found, while IsExists only
 * searches and never creates. A destroyed cached instance compares equal to null, so it is
 * searched for again.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// シーン上に一つだけ存在するコンポーネント
	/// シーンに置かれたもの(派生クラスも含む)を優先し、無ければ生成する
	/// </summary>
	public abstract class SingletonGameObject<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T SharedInstance
		{
			get { return getInstance(); }
		}

		public static bool IsExists
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
				}
				return instance != null;
			}
		}

		protected static T getInstance()
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
