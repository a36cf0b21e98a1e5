/*
 * Builds the character profile screen's parameter from an Inspector-set character id, which is 1
 * by default.
 */
using GameKit;
using UnityEngine;

   public class CharacterProfileControllerActivator : PreloadAssetsControllerActivator
    {
        [SerializeField] private int characterId = 1;

        public override ControllerParameter CreateControllerParameter()
        {
            return new ControllerParameter
			{
				{ CharacterProfileController.ParameterKey.CharacterId, characterId}
			};
        }
    }
