/*
 * Builds the portrait screen's parameter from an Inspector-set character id, 0 unless set there.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class CharacterPortraitControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int characterId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{CharacterPortraitController.ParameterKey.CharacterId, characterId}
		};
	}
}
