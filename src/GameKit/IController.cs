/*
 * Contract for controllers: OnWillAppear reports transition status through a callback.
 */
using System;

namespace GameKit
{
	public interface IController
	{
		void OnWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion);

		void OnAppear();

		void OnDisappear();
	}
}
