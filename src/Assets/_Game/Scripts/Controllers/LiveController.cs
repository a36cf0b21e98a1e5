/*
 * Builds the live screen's parameter from a raid live id string, empty by default, and an LP use
 * type, which defaults to One.
 */
using GameKit;
using UnityEngine;

public class LiveControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private string raidLiveId = string.Empty;
	[SerializeField] private RaidLive.UseLPType lp = RaidLive.UseLPType.One;
	
	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{LiveController.ParameterKey.RaidLiveId, raidLiveId},
			{LiveController.ParameterKey.LP, lp},
		};
	}
}
