/*
 * Builds the group countdown screen's parameter from two Inspector ids, a login attention group id
 * that defaults to 1 and a login attention id that stays 0 unless set.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class LoginAttentionGroupCdCountdownControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int loginAttentionId;
	[SerializeField] private int loginAttentionGroupId = 1;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
            { LoginAttentionGroupCdCountdownController.ParameterKey.LoginAttentionGroupId, loginAttentionGroupId},
            { LoginAttentionGroupCdCountdownController.ParameterKey.LoginAttentionId, loginAttentionId}
		};
	}
}
