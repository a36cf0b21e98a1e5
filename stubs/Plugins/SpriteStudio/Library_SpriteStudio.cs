// Stand-in for SpriteStudio 5 Player for Unity's Library_SpriteStudio namespace (kinds, callbacks, user data).
using UnityEngine;

namespace Library_SpriteStudio
{
    /// <summary>A root's material table: one material per colour operation (1 to count) for each texture.</summary>
    internal static class MaterialTable
    {
        public static int TextureCount(Material[] table, int count)
        {
            return table == null ? 0 : table.Length / count;
        }

        public static Material Get(Material[] table, int count, int indexTexture, int operation)
        {
            int index = indexTexture * count + (operation - 1);
            if (table == null || indexTexture < 0 || operation <= 0 || operation > count || index >= table.Length)
            {
                return null;
            }
            return table[index];
        }

        /// <summary>Replaces the given texture's materials by copies drawing the new texture.</summary>
        public static bool Change(Material[] table, int count, int indexTexture, Texture texture)
        {
            if (table == null || indexTexture < 0 || indexTexture >= TextureCount(table, count))
            {
                return false;
            }
            for (int i = 0; i < count; i++)
            {
                int index = indexTexture * count + i;
                Material source = table[index];
                Material material = source != null ? new Material(source) : new Material();
                material.mainTexture = texture;
                table[index] = material;
            }
            return true;
        }
    }

    /// <summary>How a part's colour is blended; a root's material table holds one material per kind and texture.</summary>
    public enum KindColorOperation
    {
        NON = 0,
        MIX,
        ADD,
        SUB,
        MUL,
        TERMINATOR
    }

    /// <summary>How an effect particle's colour is blended; an effect's material table holds one material per kind and texture.</summary>
    public enum KindColorOperationEffect
    {
        NON = 0,
        MIX,
        ADD,
        ADD2,
        TERMINATOR
    }

    /// <summary>
    /// Called when a root's animation has played its times through; the object is the control object
    /// that instantiated the root (null when none). Returning false destroys the animation object.
    /// </summary>
    public delegate bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root scriptRoot, GameObject objectControl);

    /// <summary>Called when the playing animation passes a frame carrying user data.</summary>
    public delegate void FunctionCallBackUserData(
        Script_SpriteStudio_Root scriptRoot,
        string nameParts,
        int indexParts,
        int indexAnimation,
        int frameNoDecode,
        int frameNoKeyData,
        Library_SpriteStudio.Data.AttributeUserData data,
        bool flagWayBack);
}

namespace Library_SpriteStudio.Data
{
    /// <summary>User data keyed on an animation frame; the game reads its text.</summary>
    public class AttributeUserData
    {
        public string Text = string.Empty;
    }

    /// <summary>An animation of a root: its name, its length in frames and rate, and the user data its frames carry, in frame order.</summary>
    [System.Serializable]
    public class Animation
    {
        public string Name = string.Empty;
        public int CountFrame = 1;
        public int FramePerSecond = 60;
        public KeyUserData[] ListUserData;
    }

    /// <summary>User data keyed on a frame of an animation.</summary>
    [System.Serializable]
    public class KeyUserData
    {
        public int FrameNo;
        public string Text = string.Empty;
    }
}
