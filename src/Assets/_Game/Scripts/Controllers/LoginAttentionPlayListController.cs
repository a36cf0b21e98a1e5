/*
 * Builds the play list screen's parameter from an Inspector-set login attention id, 0 unless set
 * there.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class LoginAttentionPlayListControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int loginAttentionId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{LoginAttentionPlayListController.ParameterKey.LoginAttentionId, loginAttentionId}
		};
	}
}
