/*
 * Routes a quest button tap to the right quest screen by asking the server for the current quest
 * state. Initialize must be called first to supply the controller and category id. OnClickQuest
 * then sends a request and switches controllers based on the controller name in the response.
 */
using GameKit;
using UnityEngine;

public class QuestConductor : MonoBehaviour
{
	private AppPrefabController controller;
	private int questCategoryId;
	public void Initialize(AppPrefabController controller, int questCategoryId)
	{
		this.controller = controller;
		this.questCategoryId = questCategoryId;
	}

	public void OnClickQuest()
	{
		// Unity's null check makes a click before Initialize, or after the controller is
		// destroyed, do nothing.
		if (!(controller == null))
		{
			controller.CommunicateServer(new QuestCurrentRequest(), Loading.LoadingViewType.Mini, delegate(ServerResponse _response)
			{
				// A response naming none of the four controllers leaves the screen unchanged.
				if (_response.AppControllerName == typeof(QuestCategoryListController).Name)
				{
					ControllerParameter controllerParameter = controller.CreateControllerParameterAddedReturnAction();
					// Only the Id is set, so the list screen gets a category carrying just the id
					// given to Initialize.
					QuestCategory questCategory = new QuestCategory();
					questCategory.Id = questCategoryId;
					controllerParameter.Add(QuestListController.ParameterKey.QuestCategory, questCategory);
					AppApplication.SwitchController<QuestListController>(controllerParameter);
				}
				else if (_response.AppControllerName == typeof(QuestController).Name)
				{
					AppApplication.SwitchController<QuestPrepareController>(new ControllerParameter
					{
						{
							QuestController.ParameterKey.ShowOpening,
							(object)false
						}
					});
				}
				else if (_response.AppControllerName == typeof(QuestBattleAreaController).Name)
				{
					AppApplication.SwitchController<QuestBattleAreaController>(null);
				}
				else if (_response.AppControllerName == typeof(QuestResultController).Name)
				{
					AppApplication.SwitchController<QuestResultController>(null);
				}
			});
		}
	}
}
