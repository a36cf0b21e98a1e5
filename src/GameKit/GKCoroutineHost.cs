using System.Collections;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// Hidden GameObject that runs the coroutines of the classes that are no MonoBehaviour (HTTP, asset loading).
	/// </summary>
	internal class GKCoroutineHost : MonoBehaviour
	{
		private static GKCoroutineHost sharedInstance;

		public static Coroutine Run(IEnumerator routine)
		{
			if (sharedInstance == null)
			{
				var gameObject = new GameObject(typeof(GKCoroutineHost).Name);
				DontDestroyOnLoad(gameObject);
				sharedInstance = gameObject.AddComponent<GKCoroutineHost>();
			}
			return sharedInstance.StartCoroutine(routine);
		}
	}
}
