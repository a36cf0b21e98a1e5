// Stand-in for NGUI's UITexture (NGUI plug-in): a widget showing one texture.
using UnityEngine;

public class UITexture : UIBasicSprite, IScreenText
{
    [SerializeField] protected Texture mTexture;
    [SerializeField] protected Shader mShader;
    [SerializeField] protected Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public override Texture mainTexture
    {
        get
        {
            if (mTexture != null) return mTexture;
            Material mat = mMat;
            return mat != null ? mat.mainTexture : null;
        }
        set
        {
            if (mTexture == value) return;
            mTexture = value;
            MarkAsChanged();
        }
    }

    public override Material material
    {
        get { return mMat; }
        set
        {
            if (mMat == value) return;
            mMat = value;
            MarkAsChanged();
        }
    }

    public override Shader shader
    {
        get
        {
            if (mMat != null) return mMat.shader;
            return mShader;
        }
        set
        {
            if (mShader == value) return;
            mShader = value;
            MarkAsChanged();
        }
    }

    // A texture widget takes its texture's size.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (type == Type.Tiled) return;
        Texture tex = mainTexture;
        if (tex == null) return;
        // Odd texture sizes are kept here. NGUI rounds them up to even, and also resizes a widget
        // of another type when its sprite has no border.
        if (type == Type.Simple || type == Type.Filled)
        {
            int w = Mathf.RoundToInt(tex.width * mRect.width);
            int h = Mathf.RoundToInt(tex.height * mRect.height);
            width = w;
            height = h;
        }
    }

    public string ScreenText
    {
        get
        {
            Texture tex = mainTexture;
            return tex != null ? "texture:" + tex.name : null;
        }
    }
}
