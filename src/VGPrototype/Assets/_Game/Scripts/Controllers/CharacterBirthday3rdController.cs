/*
 * Builds the third birthday screen's parameter from an Inspector-set character birthday id, 0
 * unless set there.
 */
using GameKit;
using UnityEngine;

public class CharacterBirthday3rdControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int characterBirthdayId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{CharacterBirthday3rdController.ParameterKey.CharacterBirthdayId, characterBirthdayId}
		};
	}
}
