/*
 * Builds the bonus code campaign controller's parameter from a bonus code set in the Inspector,
 * which stays empty unless one is entered.
 */
using System;
using GameKit;
using UniRx;
using UnityEngine;

public class BonusCodeCampaignControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private string bonusCode = String.Empty;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{BonusCodeCampaignController.ParameterKey.BonusCode, bonusCode}
		};
	}
}
