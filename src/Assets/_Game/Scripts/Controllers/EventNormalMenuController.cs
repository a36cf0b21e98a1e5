/*
 * Builds the event menu parameter: a new EventInfo whose only set field is the Inspector event id,
 * together with the point bonus menu type, which is always requested.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class EventNormalMenuControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField]
	private int eventId;

	public override ControllerParameter CreateControllerParameter() {
		var parameters = new ControllerParameter();
		var eventInfo = new EventInfo();
		eventInfo.Id = eventId;
		parameters.Add( EventNormalMenuController.ParameterKey.EventInfo, eventInfo );
		parameters.Add( EventNormalMenuController.ParameterKey.MenuType, BonusMenu.MenuType.PointBonus );
		return parameters;
	}
}
