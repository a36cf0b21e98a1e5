/*
 * Debug menu whose buttons each open one test or viewer screen. Most create a parameter with a
 * return action so the target screen can come back here. The quest event and management activity
 * viewers get fixed ids of 1, and the title button passes a null background texture with no return
 * action.
 */
using UnityEngine;

public class DebugMenuController : AppPrefabController
{
	/// Prefabのパス
	public static string PrefabDirPath { get { return "Prefabs/Dev"; } }

	/// Prefabの名前
	public static string PrefabName { get { return "DebugMenuController"; } }

	public void OnClickQuestEventButton()
	{
		var controllerParamater = CreateControllerParameterAddedReturnAction();
		// Both ids are fixed at 1; change them here to view a different entry.
		controllerParamater.Add(QuestEventViewerController.ParameterKey.CardEventSummaryId, 1);
		controllerParamater.Add(QuestEventViewerController.ParameterKey.CharacterEventId, 1);
		AppApplication.SwitchController<QuestEventViewerController>(controllerParamater);
	}

	public void OnClickLive2DButton()
	{
		var controllerParamater = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<Live2DViewerController>(controllerParamater);
	}

	public void OnClickSSButton()
	{
		var controllerParamater = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<DebugCardSSController>(controllerParamater);
	}

	public void OnClickCardImageButton()
	{
		var controllerParamater = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<DebugCardImageController>(controllerParamater);
	}

	public void OnClickStoryButton()
	{
		var controllerParamater = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<StoryTestReadController>(controllerParamater);
	}

	public void OnClickTitleButton()
	{
		// Only this button builds a bare parameter, so no return action is added and the title
		// screen gets a null background texture.
		AppApplication.SwitchController<TitleController>(new GameKit.ControllerParameter() { { TitleController.ParameterKey.BackgroundTexture, null } });
	}

	public void OnClickCardListButton()
	{
		var controllerParamater = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<CardMenuController>(controllerParamater);
	}

	public void OnClickManagementActivityListButton()
	{
		var controllerParamater = CreateControllerParameterAddedReturnAction();
		// The character and activity ids are fixed at 1.
		controllerParamater.Add(ManagementActivityViewerController.ParameterKey.CharacterId, 1);
		controllerParamater.Add(ManagementActivityViewerController.ParameterKey.ActivityId, 1);
		AppApplication.SwitchController<ManagementActivityViewerController>(controllerParamater);
	}

	public void OnClickGreetingButton()
	{
		var controllerParamater = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<DebugGreetingViewerController>(controllerParamater);
	}

}
