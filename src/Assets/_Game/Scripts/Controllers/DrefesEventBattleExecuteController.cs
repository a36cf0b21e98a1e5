/*
 * Builds the Drefes event battle parameter from two Inspector fields: the event id, 0 unless set,
 * and the rival user id string, each under its own key.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class DrefesEventBattleExecuteControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int    drefesEventId;
	[SerializeField] private string rivalUserId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{DrefesEventBattleExecuteController.ParameterKey.DrefesEventId, drefesEventId},
			{DrefesEventBattleExecuteController.ParameterKey.RivalUserId, rivalUserId}
		};
	}
}
