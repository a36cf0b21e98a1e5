/*
 * Delays the first controller until a preload request succeeds: the returned asset dictionary and
 * version are stored in PreloadAssetService and the character name catalog is loaded before the
 * base start runs. On failure it only logs and starts no controller.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// タイトル画面と同じ事前読み込みをしてから最初のControllerを開始する(開発用シーン)
	/// </summary>
	public class PreloadAssetsControllerActivator : PrefabControllerActivator
	{
		protected override void StartFirstController()
		{
			ServerCommunicator.Load(new PreloadAssetsRequest(), (_response) =>
			{
				if (!_response.IsSuccess)
				{
					Debug.Log("preload assets failed: " + _response.AppStatusCode);
					return;
				}

				var response = _response as PreloadAssetsResponse;
				Service<PreloadAssetService>.SharedInstance.StorePrepareLoadAssets(response.AssetDictionary, response.PreloadAssetsVersion);
				SingletonInstance<CharacterNameCatalog>.SharedInstance.Load();
				base.StartFirstController();
			});
		}
	}
}
