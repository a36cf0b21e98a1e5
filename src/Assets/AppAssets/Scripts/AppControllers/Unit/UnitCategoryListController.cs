/*
 * Lets the player pick which kind of unit to open: quest, live or battle. Each choice switches to
 * its own controller with a parameter built by CreateControllerParameterAddedReturnAction. Until
 * the QuestUnit tutorial checkpoint is passed, onAppear shows a tap guide on the quest button.
 */
using System;
using GameKit;

using UnityEngine;

using Type = System.Type;

/// <summary>
/// ユニットのカテゴリリストを表示するコントローラー.
/// </summary>
public class UnitCategoryListController : AppPrefabController
{
	[SerializeField] UIButton questUnitButton;
	[SerializeField] UIButton liveUnitButton;
	[SerializeField] UIButton battleUnitButton;

	public static string   PrefabDirPath { get { return "Prefabs/Unit"; } }

	public static string   PrefabName { get { return typeof(UnitCategoryListController).Name; } }

	protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

	public override void onAppear()
	{
		// The guide's callback calls the same handler as the quest button, so the tutorial follows
		// the normal path.
		if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.QuestUnit))
		{
			TutorialConductor.ViewTapGuide(questUnitButton, tutorialTapGuideView =>
			{
				OnClickQuestUnitButton();
			});
		}
	}

    public void OnClickQuestUnitButton()
	{
		var parameter = CreateControllerParameterAddedReturnAction();

        AppApplication.SwitchController<QuestUnitController>(parameter);
	}

	public void OnClickLiveUnitButton()
	{
		var parameter = CreateControllerParameterAddedReturnAction();

        AppApplication.SwitchController<LiveUnitController>(parameter);
	}

	public void OnClickBattleUnitButton()
	{
		var parameter = CreateControllerParameterAddedReturnAction();

        AppApplication.SwitchController<DrefesUnitController>(parameter);
	}
}
