/*
 * Builds the Drefes event rivals screen's parameter from an Inspector-set event id, 0 unless set
 * there.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class DrefesEventRivalsControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int drefesEventId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{DrefesEventRivalsController.ParameterKey.DrefesEventId, drefesEventId}
		};
	}
}
