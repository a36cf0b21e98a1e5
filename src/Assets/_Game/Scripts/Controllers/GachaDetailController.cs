/*
 * Builds the gacha detail parameter from a gacha id, 3 by default, and a gacha group id, 0 unless
 * set, each under its own key.
 */
using GameKit;
using UnityEngine;
using UniRx;

public class GachaDetailControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] int gachaGroupId;
	[SerializeField] private int gachaId = 3;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{GachaDetailController.ParameterKey.GachaId, gachaId},
			{GachaGroupDetailController.ParameterKey.GachaGroupId, gachaGroupId},
		};
	}
}
