/*
 * Builds a parameter holding an Inspector-set Collabo event id, 0 unless set, under
 * CollaboEventTopController's CollaboEventId key.
 */
using GameKit;
using UnityEngine;

   public class CollaboEventControllerActivator : PreloadAssetsControllerActivator
    {
        [SerializeField]
        private int collaboEventId;

        public override ControllerParameter CreateControllerParameter()
        {
            return new ControllerParameter
			{
				{CollaboEventTopController.ParameterKey.CollaboEventId, collaboEventId}
			};
        }
    }
