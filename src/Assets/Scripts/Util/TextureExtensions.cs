/*
 * Copies a rectangle of a texture into a new texture, and masks a UITexture by moving its texture
 * into a custom-shader material.
 */
using UnityEngine;

public static class TextureExtensions
{
    public static Texture2D Cut(this Texture2D baseTexture, Rect rect)
    {
        var texture = new Texture2D((int)rect.width, (int)rect.height, baseTexture.format, false);
        // GetPixels needs a readable texture. The rect's float coordinates are truncated by the
        // casts.
        var pixels = baseTexture.GetPixels((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height	);
        texture.SetPixels(pixels);
        texture.Apply();
        return texture;
    }

    public static void Mask(this UITexture uiTexture, Texture2D maskTexture)
    {
        var material = new Material(Shader.Find("Custom/MaskedTexture"));
        material.SetTexture("_MainTex", uiTexture.mainTexture);
        material.SetTexture("_Mask", maskTexture);
        uiTexture.material = material;
        // Once the texture lives in the material's _MainTex, mainTexture is cleared and
        // MarkAsChanged asks the widget to redraw with the new material.
        uiTexture.mainTexture = null;
        uiTexture.MarkAsChanged();
    }
}
