/*
 * Hands a character detail controller the character id serialized on this component, packed into a
 * new ControllerParameter.
 */
using UnityEngine;
using GameKit;

public class DevCharacterDetailActivator : PreloadAssetsControllerActivator
{
	[SerializeField]
	int characterId;

	public override ControllerParameter CreateControllerParameter()
	{
		var parameter = new ControllerParameter();
        parameter.Add(CharacterDetailController.ParameterKey.CharacterId, characterId);
        return parameter;
	}
}
