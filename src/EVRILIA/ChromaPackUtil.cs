/*
 * Picks ChromaPack shaders and display sizes for textures based on their file-name prefix.
 * UpdateMaterialIfNeeded gives card detail and card list textures a masked shader, and other
 * textures a Normal or Transparent shader as GetChromaPackType decides; AdjustTextureSize narrows
 * the width using the same classification. The SpriteStudio section switches an atlas material
 * between ChromaPack and default SpriteStudio shaders, choosing Mix or Add from the material name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chroma Packに関するユーティリティクラス
/// </summary>
public static class ChromaPackUtil
{
    // NOTE: リソースファイル名のプレフィックス一覧
    private static class Prefix
    {
        public static readonly string CardDetail = "cd_";

        public static readonly string CardFull = "cf_";

        public static readonly string CardIcon = "ci_";

        public static readonly string CardList = "cl_";

        public static readonly string Background = "bg_";

        /// <summary>
        /// Also starts with the Background prefix, so GetChromaPackType excludes it explicitly to
        /// keep background icons out of the Normal type.
        /// </summary>
        public static readonly string BackgroundIcon = "bg_icon_";

        public static readonly string EventBackground = "event_background_";

        public static readonly string GachaBackground = "gacha_bg_";

        public static readonly string Still = "still_";
    }

    private enum ChromaPackType
    {
        /// <summary>
        /// None means the texture keeps its material and size.
        /// </summary>
        None,
        Normal,
        Transparent,
    }

    /// <summary>
    /// テクスチャファイルの名前から、必要に応じてマテリアル/シェーダーを差し替える
    /// </summary>
    public static void UpdateMaterialIfNeeded(UITexture uiTexture, Texture2D texture)
    {
        if (uiTexture == null || texture == null)
        {
            return;
        }

        // Skips textures already using a ChromaPack shader, so repeated calls do not create a new
        // Material each time.
        if (IsChromaPackShader(uiTexture.shader))
        {
            return;
        }

        // Card detail and card list are handled before the type switch; GetChromaPackType would
        // return None for both prefixes.
        if (texture.name.StartsWith(Prefix.CardDetail))
        {
            uiTexture.material = new Material(Shader.Find("Custom/ChromaPack/NormalMask"));
            // Each masked branch loads its own mask texture from Resources into _Mask.
            uiTexture.material.SetTexture("_Mask", Resources.Load<Texture2D>("Textures/Common/mask_cd"));
        }
        else if (texture.name.StartsWith(Prefix.CardList))
        {
            uiTexture.material = new Material(Shader.Find("Custom/ChromaPack/NormalMask"));
            uiTexture.material.SetTexture("_Mask", Resources.Load<Texture2D>("Textures/Common/mask_cl"));
        }
        else
        {
            // None matches no case, so other textures keep their current material.
            switch (GetChromaPackType(texture.name))
            {
                case ChromaPackType.Normal:
                    uiTexture.material = new Material(Shader.Find("Custom/ChromaPack/Normal"));
                    break;

                case ChromaPackType.Transparent:
                    uiTexture.material = new Material(Shader.Find("Custom/ChromaPack/Transparent"));
                    break;
            }
        }
    }

    /// <summary>
    /// テクスチャファイルの名前から、必要に応じてテクスチャのサイズを変更する
    /// </summary>
    public static void AdjustTextureSize(UITexture uiTexture, Texture2D texture)
    {
        if (uiTexture == null || texture == null)
        {
            return;
        }

        // Height is never changed; only the width is divided.
        int width = texture.width;
        int height = texture.height;

        switch (GetChromaPackType(texture.name))
        {
            case ChromaPackType.Normal:
                // Example: a Normal texture 1536 wide is shown 1024 wide (1536 / 1.5); a
                // Transparent one 2560 wide also becomes 1024 (2560 / 2.5).
                width = Mathf.RoundToInt(texture.width / 1.5f);
                break;

            case ChromaPackType.Transparent:
                width = Mathf.RoundToInt(texture.width / 2.5f);
                break;
        }

        // Called for every texture, so a None texture is set to its own pixel size.
        uiTexture.SetDimensions(width, height);
    }

    private static ChromaPackType GetChromaPackType(string fileName)
    {
        // Prefixes are matched with StartsWith, and the first matching branch decides the type.
        if (fileName.StartsWith(Prefix.CardFull) || fileName.StartsWith(Prefix.CardIcon))
        {
            return ChromaPackType.Transparent;
        }
        else if ((fileName.StartsWith(Prefix.Background) && !fileName.StartsWith(Prefix.BackgroundIcon))
            || fileName.StartsWith(Prefix.EventBackground) || fileName.StartsWith(Prefix.GachaBackground) || fileName.StartsWith(Prefix.Still))
        {
            return ChromaPackType.Normal;
        }

        return ChromaPackType.None;
    }

    /// <summary>
    /// These lists differ from GetChromaPackType: card detail counts as Normal here, and plain
    /// backgrounds, event backgrounds and stills are not included.
    /// </summary>
    private static readonly List<string> TransparentTexturePrefixesForAnimation = new List<string>() {
		Prefix.CardFull,
		Prefix.CardIcon
	};

    private static readonly List<string> NormalTexturePrefixesForAnimation = new List<string>() {
		Prefix.CardDetail,
		Prefix.GachaBackground
	};


    #region SpriteStudio5対応

    /// <summary>
    /// SpriteStudio5のAtlasで使用しているマテリアルのシェーダを変更する。
    /// 制約
    /// - マテリアル名ベースで切り替える。
    /// - TransparentTexturePrefixesForAnimation or NormalTexturePrefixesForAnimation で定義された
    ///  プレフィックス以外のファイル名の場合には変更なし。
    /// </summary>
    public static void UpdateSpriteStudioShadersIfNeeded (Material material, Texture2D texture)
    {
        if (material == null)
        {
            return;
        }

        // A null texture restores the default SpriteStudio shaders instead of leaving the material
        // unchanged.
        if (texture == null)
        {
            SetSpriteStudioDefaultShaders(material);
            return;
        }

        // Transparent prefixes are tried first, and the first match returns, so a name falls under
        // at most one list.
        foreach (string prefex in TransparentTexturePrefixesForAnimation)
        {
            if (texture.name.StartsWith(prefex))
            {
                if (SetSpriteStudioShaders(material))
                {
                    // _IsTransparent is set only when a shader was actually swapped; a material
                    // whose name contains neither Mix nor Add is left unchanged.
                    material.SetInt("_IsTransparent", 1);
                }
                return;
            }
        }
        foreach (string prefex in NormalTexturePrefixesForAnimation)
        {
            if (texture.name.StartsWith(prefex))
            {
                if (SetSpriteStudioShaders(material))
                {
                    material.SetInt("_IsTransparent", 0);
                }
                return;
            }
        }
    }

    private static bool SetSpriteStudioShaders(Material material)
    {
        // The checks are case-sensitive for these two spellings, so a lowercase "mix" matches
        // neither and the method returns false.
        if (material.name.Contains("Mix") || material.name.Contains("MIX"))
        {
            material.shader = Shader.Find("Custom/ChromaPack/SS/Mix");
            return true;
        }
        else if (material.name.Contains("Add") || material.name.Contains("ADD"))
        {
            material.shader = Shader.Find("Custom/ChromaPack/SS/Add");
            return true;
        }

        return false;
    }

    private static bool SetSpriteStudioDefaultShaders(Material material)
    {
        if (material.name.Contains("Mix") || material.name.Contains("MIX"))
        {
            material.shader = Shader.Find("Custom/SpriteStudio5/Mix");
            return true;
        }
        else if (material.name.Contains("Add") || material.name.Contains("ADD"))
        {
            material.shader = Shader.Find("Custom/SpriteStudio5/Add");
            return true;
        }

        return false;
    }
    #endregion


    private static bool IsChromaPackShader(Shader shader)
    {
        // Substring match on the shader name, so any shader whose name contains ChromaPack counts.
        return shader.name.Contains("ChromaPack");
    }
}
