// Stand-in for NGUI's UISprite (NGUI plug-in): a widget showing one named sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite, IScreenText
{
    [SerializeField] protected UIAtlas mAtlas;
    [SerializeField] protected string mSpriteName = "";

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            if (mAtlas == value) return;
            mAtlas = value;
            MarkAsChanged();
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            string name = value ?? "";
            if (mSpriteName == name) return;
            mSpriteName = name;
            MarkAsChanged();
        }
    }

    public override Material material
    {
        get { return mAtlas != null ? mAtlas.spriteMaterial : mMat; }
        set { base.material = value; }
    }

    public override Texture mainTexture
    {
        get
        {
            Material mat = material;
            return mat != null ? mat.mainTexture : null;
        }
    }

    // The named sprite's data: the atlas entry when the atlas has one, else a sprite as large as the widget
    // (with no name too, where NGUI answers the atlas's first sprite).
    public UISpriteData GetAtlasSprite()
    {
        UISpriteData data = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
        if (data != null) return data;
        UISpriteData sprite = new UISpriteData();
        sprite.name = mSpriteName;
        sprite.width = mWidth;
        sprite.height = mHeight;
        return sprite;
    }

    // A sprite takes its sprite's size.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData data = GetAtlasSprite();
        if (data == null || type == Type.Sliced || type == Type.Tiled) return;
        width = data.width;
        height = data.height;
    }

    public string ScreenText
    {
        get { return string.IsNullOrEmpty(mSpriteName) ? null : "sprite:" + mSpriteName; }
    }
}
