/*
 * Builds the gacha group detail parameter from a group id, 1 by default, and a gacha id, 0 by
 * default, both always included.
 */
using GameKit;
using UnityEngine;
using UniRx;

public class GachaGroupDetailControllerActivator : PreloadAssetsControllerActivator {

    [SerializeField]
    int gachaId = 0;

	[SerializeField] private int gachaGroupId = 1;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{GachaGroupDetailController.ParameterKey.GachaGroupId, gachaGroupId},
            {GachaGroupDetailController.ParameterKey.GachaId, gachaId}
		};
	}
}
