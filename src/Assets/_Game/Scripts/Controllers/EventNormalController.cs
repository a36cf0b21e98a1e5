/*
 * Builds the normal event screen's parameter from an Inspector-set event id, which stays 0 unless
 * set there.
 */
using GameKit;
using UniRx;
using UnityEngine;

 public class EventNormalControllerActivator : PreloadAssetsControllerActivator
    {
        [SerializeField]
        private int eventId;

        public override ControllerParameter CreateControllerParameter()
        {
            return new ControllerParameter
			{
				{EventNormalController.ParameterKey.EventId, eventId}
			};
        }
    }
