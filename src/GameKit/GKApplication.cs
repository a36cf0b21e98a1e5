/*
 * A singleton component that exposes the root for controllers and views. It falls back to its own
 * GameObject while rootGameObject is unassigned.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// アプリケーションのルート
	/// RootGameObject(NGUIのUIRoot)の下にControllerとViewが置かれる
	/// </summary>
	public class GKApplication : SingletonGameObject<GKApplication>
	{
		[SerializeField]
		[Header("optional field : default root is this gameObject")]
		private GameObject rootGameObject;

		public GameObject RootGameObject
		{
			get { return rootGameObject != null ? rootGameObject : gameObject; }
		}
	}
}
