/*
 * Stops background music on entry and completes at once. On appear it clears the transition
 * history and plays the first opening tutorial. When that ends, all audio stops and the opening
 * movie plays as a modal, then the app switches to TransitionController with
 * TutorialSelectUnitController named as the next controller.
 */
using GameKit;
using static Loading;
using System;
using UnityEngine;

public class InitialDownloadController : AppPrefabController {

	public static string PrefabDirPath {

		get {
			return "Prefabs/Splash";
		}
	}

	public static string PrefabName {

		get {
			return "InitialDownloadController";
		}
	}

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
		CommonAudioPlayer.StopBGM();
		completion(ControllerTransitionStatus.Completed);
	}

	public override void onAppear() {
		ClearTransitionHistory();
		TutorialConductor.PlayTutorial(TutorialConductor.TutorialType.OP1, delegate {
			CommonAudioPlayer.StopAll();
			MovieTextureView movieView = PresentModalView<MovieTextureView>(MovieTextureView.Prefab);
			movieView.Play(MovieTextureView.MovieFilename.Opening, false, SwitchNextController);
		});
	}

	/// <summary>
	/// OnClickNext reaches this same switch without waiting for the movie to finish.
	/// </summary>
	private void SwitchNextController() {
		ControllerParameter parameter = new ControllerParameter();
		parameter.Add(TransitionController.ParameterKey.NextControllerName, typeof(TutorialSelectUnitController).Name);
		AppApplication.SwitchController<TransitionController>(parameter);
	}

	public void OnClickNext() {
		SwitchNextController();
	}
}
