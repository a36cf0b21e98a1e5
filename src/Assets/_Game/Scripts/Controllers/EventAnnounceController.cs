/*
 * Builds the event announce screen's parameter from an Inspector-set id, passed under the
 * EventAnnounceId key, 0 by default.
 */
using GameKit;
using UnityEngine;

   public class EventAnnounceControllerActivator : PreloadAssetsControllerActivator
    {
        [SerializeField]
        private int id;

        public override ControllerParameter CreateControllerParameter()
        {
            return new ControllerParameter
			{
				{EventAnnounceController.ParameterKey.EventAnnounceId, id}
			};
        }
    }
