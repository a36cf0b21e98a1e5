/*
 * Builds the Anniversarie screen's parameter from an Inspector-set Anniversarie id, 0 unless set
 * there.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class AnniversarieControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int anniversarieId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{AnniversarieController.ParameterKey.AnniversarieId, anniversarieId}
		};
	}
}
