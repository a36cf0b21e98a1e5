/*
 * Builds the Drefes league rivals screen's parameter from an Inspector-set league id, 0 unless set
 * there.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class DrefesLeagueRivalsControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int drefesLeagueId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{DrefesLeagueRivalsController.ParameterKey.DrefesLeagueId, drefesLeagueId}
		};
	}
}
