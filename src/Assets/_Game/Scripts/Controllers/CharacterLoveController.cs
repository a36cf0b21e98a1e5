/*
 * Builds the character love screen's parameter from the Inspector character id, 1 by default,
 * under CharacterDetailController's CharacterId key; costumeId is not put into it.
 */
using GameKit;
using UnityEngine;

   public class CharacterLoveControllerActivator : PreloadAssetsControllerActivator
    {
        [SerializeField] private int characterId = 1;
        [SerializeField] private int costumeId = 1;

        public override ControllerParameter CreateControllerParameter()
        {
            return new ControllerParameter
			{
				{ CharacterDetailController.ParameterKey.CharacterId, characterId}
			};
		}
    }
