/*
 * Builds the countdown screen's parameter from an Inspector-set login attention id, which stays 0
 * unless set there.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class LoginAttentionCdCountdownControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int loginAttentionId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{LoginAttentionCdCountdownController.ParameterKey.LoginAttentionId, loginAttentionId}
		};
	}
}
