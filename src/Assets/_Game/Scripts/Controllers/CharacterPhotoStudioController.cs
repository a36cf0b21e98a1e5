/*
 * Builds the photo studio screen's parameter from two Inspector-set character ids, both 1 by
 * default.
 */
using GameKit;
using UniRx;
using UnityEngine;

 public class CharacterPhotoStudioControllerActivator : PreloadAssetsControllerActivator
    {
        [SerializeField]
        private int firstCharacterId = 1;

        [SerializeField]
        private int secondCharacterId = 1;

        public override ControllerParameter CreateControllerParameter()
        {
            // Each id goes under its own key, first and second, so the two characters can be the
            // same or different.
            return new ControllerParameter
			{
				{CharacterPhotoStudioController.ParameterKey.FirstCharacterId, firstCharacterId}
                ,{ CharacterPhotoStudioController.ParameterKey.SecondCharacterId, secondCharacterId }
			};
        }
    }
