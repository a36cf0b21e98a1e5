/*
 * Debug screen that fetches a card by its typed id, in normal or evolved form, and shows it in the
 * card view model.
 */
using UnityEngine;

public class DebugCardImageController : AppPrefabController
{
	/// Prefabのパス
	public static string PrefabDirPath { get { return "Prefabs/Dev"; } }

	/// Prefabの名前
	public static string PrefabName { get { return "DebugCardImageController"; } }
	[SerializeField]
	private UIInput cardIdInputField = null;

	[SerializeField]
	private CardViewModel cardViewModel = null;

	public void OnClickNormalButton()
	{
		ShowImage(false);
	}

	public void OnClickEvolutionButton()
	{
		ShowImage(true);
	}

	private void ShowImage(bool evolution)
	{
		int cardId;

		// Input that isn't a whole number sends no request and leaves the view as it is.
		if (int.TryParse(cardIdInputField.value, out cardId))
		{
			{
				var request = new DevCardImageRequest(cardId, evolution);

				CommunicateServer(request, (ServerResponse _response) =>
				{
					var response = _response as DevCardImageResponse;
					// The asset dictionary is set before the card, then the view is activated.
					cardViewModel.AssetDictionary = response.AssetDictionary;
					cardViewModel.Card = response.Card;
					GameKit.UIUtil.TrySetActive(cardViewModel, true);
				});
			}
		}
	}
}
