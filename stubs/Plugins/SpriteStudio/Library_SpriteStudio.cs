// Stand-in for SpriteStudio 5 Player for Unity's Library_SpriteStudio namespace (kinds, callbacks, user data).
using UnityEngine;

namespace Library_SpriteStudio
{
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
