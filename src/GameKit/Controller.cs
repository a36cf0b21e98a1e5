/*
 * Abstract MonoBehaviour base for controller roots that leaves all IController callbacks to
 * subclasses.
 */
using System;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// Controllerのルートに付くコンポーネント
	/// </summary>
	public abstract class Controller : MonoBehaviour, IController
	{
		public abstract void OnWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion);

		public abstract void OnAppear();

		public abstract void OnDisappear();
	}
}
