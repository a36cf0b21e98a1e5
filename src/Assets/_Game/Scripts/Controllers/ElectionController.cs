/*
 * Builds the election screen's parameter from an Inspector-set election id, which stays 0 unless
 * set there.
 */
using GameKit;
using UniRx;
using UnityEngine;

   public class ElectionControllerActivator : PreloadAssetsControllerActivator
    {
        [SerializeField]
        private int electionId;

        public override ControllerParameter CreateControllerParameter()
        {
            return new ControllerParameter
			{
				{ ElectionController.ParameterKey.ElectionId, electionId}
			};
        }
    }
