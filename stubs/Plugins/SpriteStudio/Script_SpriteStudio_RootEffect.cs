// Stand-in for SpriteStudio 5 Player for Unity's Script_SpriteStudio_RootEffect (effect player component).
using Library_SpriteStudio;
using UnityEngine;

/// <summary>Plays a SpriteStudio effect; holds its material table (one material per colour operation and texture).</summary>
public class Script_SpriteStudio_RootEffect : MonoBehaviour
{
    public Material[] TableMaterial;

    const int CountColorOperation = (int)KindColorOperationEffect.TERMINATOR - 1;

    /// <summary>Number of textures in the material table.</summary>
    public int TextureGetCount()
    {
        return MaterialTable.TextureCount(TableMaterial, CountColorOperation);
    }

    /// <summary>The material drawing the given texture with the given colour operation; null when absent.</summary>
    public Material MaterialGet(int indexTexture, KindColorOperationEffect kindOperation)
    {
        return MaterialTable.Get(TableMaterial, CountColorOperation, indexTexture, (int)kindOperation);
    }

    /// <summary>Replaces the given texture's materials by copies drawing the new texture.</summary>
    public bool TextureChange(int indexTexture, Texture texture)
    {
        return MaterialTable.Change(TableMaterial, CountColorOperation, indexTexture, texture);
    }
}
