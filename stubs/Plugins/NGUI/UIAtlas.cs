// Stand-in for NGUI's UIAtlas (NGUI plug-in): a material whose texture holds named sprites.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [SerializeField] protected Material material;
    [SerializeField] protected List<UISpriteData> mSprites = new List<UISpriteData>();

    public Material spriteMaterial
    {
        get { return material; }
        set { material = value; }
    }

    public Texture texture
    {
        get { return material != null ? material.mainTexture : null; }
    }

    // The sprite of that name, or null.
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData sprite in mSprites)
        {
            if (sprite != null && sprite.name == name) return sprite;
        }
        return null;
    }
}
