/*
 * Builds a parameter holding an Inspector-set character id, 1 by default, under
 * CharacterDetailController's CharacterId key.
 */
using GameKit;
using UnityEngine;

public class CharacterCardListControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int characterId = 1;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{CharacterDetailController.ParameterKey.CharacterId, characterId}
		};
	}
}
