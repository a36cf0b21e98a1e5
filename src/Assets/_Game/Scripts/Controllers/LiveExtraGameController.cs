/*
 * Builds the extra game screen's parameter from a raid live id string, empty by default.
 */
using GameKit;
using UnityEngine;

public class LiveExtraGameControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private string raidLiveId = string.Empty;
	
	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{LiveExtraGameController.ParameterKey.RaidLiveId, raidLiveId},
		};
	}
}
