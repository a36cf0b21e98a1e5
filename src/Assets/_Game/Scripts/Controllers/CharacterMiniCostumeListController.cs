/*
 * Builds the mini costume list screen's parameter from an Inspector-set character id, which stays
 * 0 unless set there.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class CharacterMiniCostumeListControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int characterId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{CharacterMiniCostumeListController.ParameterKey.CharacterId, characterId}
		};
	}
}
