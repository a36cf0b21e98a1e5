/*
 * Builds the Live2D viewer's parameter from an asset code string set in the Inspector, passed
 * under the AssetCode key.
 */
using GameKit;
using UniRx;
using UnityEngine;

   public class Live2DViewerControllerActivator : PreloadAssetsControllerActivator
    {
        [SerializeField]
		private string assetCode;

		 public override ControllerParameter CreateControllerParameter()
        {
            return new ControllerParameter
			{
				{ Live2DViewerController.ParameterKey.AssetCode, assetCode}
			};
		}
    }
