/*
 * Builds the Collabo campaign screen's parameter from an Inspector-set campaign id, which stays 0
 * unless set there.
 */
using GameKit;
using UnityEngine;

  public class CollaboCampaignControllerActivator : PreloadAssetsControllerActivator
    {
        [SerializeField]
        private int collaboCampaignId;

        public override ControllerParameter CreateControllerParameter()
        {
            return new ControllerParameter
			{
				{CollaboCampaignController.ParameterKey.CollaboCampaignId, collaboCampaignId}
			};
        }
    }
