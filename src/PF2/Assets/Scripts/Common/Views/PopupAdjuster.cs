/*
 * Holds inspector references to a popup's background, header and button sprites.
 */
using UnityEngine;

public class PopupAdjuster : MonoBehaviour
{
	[SerializeField] UISprite background;
	[SerializeField] UISprite header;
	[SerializeField] UISprite cancelButton;
	[SerializeField] UISprite okButton;
}
