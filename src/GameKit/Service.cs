/*
 * Base for app-wide services; it adds nothing to SingletonGameObject, so lookup and creation
 * follow that class.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// アプリ全体で共有するサービス
	/// </summary>
	public abstract class Service<T> : SingletonGameObject<T> where T : MonoBehaviour
	{
		protected Service()
		{
		}
	}
}
