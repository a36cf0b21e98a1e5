/*
 * Builds the login bonus detail screen's parameter from an Inspector-set login bonus id, 0 unless
 * set.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class LoginBonusDetailControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int loginBonusId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{LoginBonusDetailController.ParameterKey.LoginBonusId, loginBonusId}
		};
	}
}
