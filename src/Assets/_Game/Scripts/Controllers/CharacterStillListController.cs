/*
 * Builds the still list screen's parameter from an Inspector-set character id, 0 unless set there.
 */
using GameKit;
using UniRx;
using UnityEngine;

public class CharacterStillListControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int characterId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{CharacterStillListController.ParameterKey.CharacterId, characterId}
		};
	}
}
