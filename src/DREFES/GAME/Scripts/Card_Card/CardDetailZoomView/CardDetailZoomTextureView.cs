/*
 * A view that holds the card detail texture and is loaded from a Resources prefab;
 * CardDetailZoomView adds it and tweens that texture.
 */
using UnityEngine;

public class CardDetailZoomTextureView : PlainView {
	[SerializeField]
    UITexture cardTexture;
    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Card/CardDetailZoomTextureView");
        }
    }

    public UITexture CardTexture
    {
        get
        {
            return this.cardTexture;
        }
    }
}
