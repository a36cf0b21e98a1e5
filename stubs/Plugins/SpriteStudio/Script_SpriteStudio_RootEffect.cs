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
        return TableMaterial == null ? 0 : TableMaterial.Length / CountColorOperation;
    }

    /// <summary>The material drawing the given texture with the given colour operation; null when absent.</summary>
    public Material MaterialGet(int indexTexture, KindColorOperationEffect kindOperation)
    {
        int index = indexTexture * CountColorOperation + ((int)kindOperation - 1);
        if (TableMaterial == null || indexTexture < 0 || kindOperation <= KindColorOperationEffect.NON
            || kindOperation >= KindColorOperationEffect.TERMINATOR || index >= TableMaterial.Length)
        {
            return null;
        }
        return TableMaterial[index];
    }

    /// <summary>Replaces the given texture's materials by copies drawing the new texture.</summary>
    public bool TextureChange(int indexTexture, Texture texture)
    {
        if (TableMaterial == null || indexTexture < 0 || indexTexture >= TextureGetCount())
        {
            return false;
        }
        for (int i = 0; i < CountColorOperation; i++)
        {
            int index = indexTexture * CountColorOperation + i;
            Material source = TableMaterial[index];
            Material material = source != null ? new Material(source) : new Material();
            material.mainTexture = texture;
            TableMaterial[index] = material;
        }
        return true;
    }
}
