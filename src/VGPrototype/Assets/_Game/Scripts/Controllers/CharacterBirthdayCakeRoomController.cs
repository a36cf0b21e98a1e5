/*
 * Builds the birthday cake room screen's parameter from an Inspector-set character birthday id,
 * which stays 0 unless set.
 */
using GameKit;
using UnityEngine;

public class CharacterBirthdayCakeRoomControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int characterBirthdayId;

	public override ControllerParameter CreateControllerParameter() {
		return new ControllerParameter {
			{CharacterBirthdayCakeRoomController.ParameterKey.CharacterBirthdayId, characterBirthdayId}
		};
	}
}
