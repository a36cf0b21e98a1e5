/*
 * Works as an in-between screen during a controller switch. onWillAppear takes the target
 * controller's type name out of the incoming parameter and keeps the remaining parameter. onAppear
 * then schedules the switch for a tenth of a second later, forwarding that parameter to the
 * target. If no name was given, it goes to MyPageController instead.
 */
using GameKit;

using System;

/// <summary>
/// 画面遷移中に表示するコントローラー.
/// </summary>
public class TransitionController : AppPrefabController
{
	public class ParameterKey
	{
		public static readonly string NextControllerName = "NextControllerName";
	}

	private string nextControllerName;
	private ControllerParameter controllerParameter;

	public static string PrefabDirPath { get { return "Prefabs/Common"; } }

	public static string PrefabName { get { return typeof(TransitionController).Name; } }

	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, System.Action<GameKit.IControllerTransitionStatus> completion)
	{
		this.nextControllerName = controllerParameter.GetValue<string>(ParameterKey.NextControllerName);
		// With the key removed, the target controller receives only its own parameters.
		controllerParameter.Remove(ParameterKey.NextControllerName);
		this.controllerParameter = controllerParameter;

		completion(GameKit.ControllerTransitionStatus.Completed);
	}

	public override void onAppear()
	{
		Invoke("GoNextController", 0.1f);
	}

	private void GoNextController()
	{
		if (string.IsNullOrEmpty(this.nextControllerName))
		{
			AppApplication.SwitchController<MyPageController>();
		}
		else
		{
			AppApplication.SwitchController(Type.GetType(this.nextControllerName), this.controllerParameter, true, Loading.LoadingViewType.Normal);
		}
	}
}
