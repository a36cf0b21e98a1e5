/*
 * Builds the Drefes event detail screen's parameter from an Inspector-set event id, 0 unless set
 * there.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class DrefesEventDetailControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int drefesEventId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{DrefesEventDetailController.ParameterKey.DrefesEventId, drefesEventId}
		};
	}
}
