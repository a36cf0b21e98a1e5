// Stand-in for SpriteStudio 5 Player for Unity's Script_SpriteStudio_Root (animation player component).
using System.Collections.Generic;
using Library_SpriteStudio;
using UnityEngine;

/// <summary>
/// Plays SpriteStudio animations. With no animation data every animation is a blank one-frame
/// placeholder: one that plays a finite number of times finishes on the next frame's Update after
/// AnimationPlay (unless paused) and then calls FunctionPlayEnd; a looping one (times 0) never ends.
/// </summary>
public class Script_SpriteStudio_Root : MonoBehaviour
{
    public enum PlayStyle
    {
        NO_CHANGE = -1,
        NORMAL = 0,
        PINGPONG = 1
    }

    /// <summary>Materials for each texture, one per colour operation (MIX, ADD, SUB, MUL), texture by texture.</summary>
    public Material[] TableMaterial;

    public FunctionCallBackPlayEnd FunctionPlayEnd;

    public FunctionCallBackUserData FunctionUserData;

    const int CountColorOperation = (int)KindColorOperation.TERMINATOR - 1;

    readonly List<string> animationNames = new List<string>();
    internal GameObject InstanceGameObjectControl;

    int indexAnimation;
    int timesPlay = 1;
    bool playing;
    bool paused;
    int framePlayed = -1;
    int frameNoStart;
    int frameNoEnd;
    int frameNoNow;

    /// <summary>The frame the animation shows now.</summary>
    public int FrameNoNow
    {
        get { return frameNoNow; }
    }

    /// <summary>The first frame of the playing range.</summary>
    public int FrameNoStart
    {
        get { return frameNoStart; }
    }

    /// <summary>
    /// Index of the animation with the given name. Every name stands for a blank animation: a name not
    /// seen before is given the next index.
    /// </summary>
    public int IndexGetAnimation(string name)
    {
        if (name == null)
        {
            return -1;
        }
        int index = animationNames.IndexOf(name);
        if (index < 0)
        {
            animationNames.Add(name);
            index = animationNames.Count - 1;
        }
        return index;
    }

    /// <summary>
    /// Starts an animation. -1 keeps the previous animation / number of times; timesPlay 0 loops for
    /// ever; frameInitial is the frame to start from, counted from the start of the range.
    /// </summary>
    public bool AnimationPlay(
        int indexAnimation = -1,
        int timesPlay = -1,
        int frameInitial = -1,
        float rateSpeed = 0f,
        PlayStyle kindStylePlay = PlayStyle.NO_CHANGE,
        string labelStart = "",
        int frameOffsetStart = int.MinValue,
        string labelEnd = "",
        int frameOffsetEnd = int.MaxValue)
    {
        if (indexAnimation >= 0)
        {
            this.indexAnimation = indexAnimation;
        }
        if (timesPlay >= 0)
        {
            this.timesPlay = timesPlay;
        }
        // A blank animation has a single frame: speed, style, labels and offsets all land on frame 0.
        frameNoStart = 0;
        frameNoEnd = 0;
        frameNoNow = Mathf.Clamp(frameNoStart + (frameInitial < 0 ? 0 : frameInitial), frameNoStart, frameNoEnd);
        playing = true;
        paused = false;
        framePlayed = Time.frameCount;
        return true;
    }

    /// <summary>Stops the animation where it is; FunctionPlayEnd is not called.</summary>
    public void AnimationStop()
    {
        playing = false;
        paused = false;
    }

    /// <summary>Pauses (true) or resumes (false) the playing animation.</summary>
    public bool AnimationPause(bool flagSwitch)
    {
        if (flagSwitch)
        {
            if (!playing)
            {
                return false;
            }
            paused = true;
        }
        else
        {
            paused = false;
        }
        return true;
    }

    public bool AnimationCheckPause()
    {
        return paused;
    }

    /// <summary>Number of textures in the material table.</summary>
    public int CountGetTextureTableMaterial()
    {
        return TableMaterial == null ? 0 : TableMaterial.Length / CountColorOperation;
    }

    /// <summary>The material drawing the given texture with the given colour operation; null when absent.</summary>
    public Material MaterialGet(int indexTexture, KindColorOperation kindOperation)
    {
        int index = indexTexture * CountColorOperation + ((int)kindOperation - 1);
        if (TableMaterial == null || indexTexture < 0 || kindOperation <= KindColorOperation.NON
            || kindOperation >= KindColorOperation.TERMINATOR || index >= TableMaterial.Length)
        {
            return null;
        }
        return TableMaterial[index];
    }

    /// <summary>Replaces the given texture's materials by copies drawing the new texture.</summary>
    public bool TextureChangeTableMaterial(int indexTexture, Texture texture)
    {
        if (TableMaterial == null || indexTexture < 0 || indexTexture >= CountGetTextureTableMaterial())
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

    void Update()
    {
        if (!playing || paused || timesPlay == 0 || Time.frameCount <= framePlayed)
        {
            return;
        }
        frameNoNow = frameNoEnd;
        playing = false;
        FunctionCallBackPlayEnd callback = FunctionPlayEnd;
        if (callback == null)
        {
            return;
        }
        GameObject control = InstanceGameObjectControl;
        if (!callback(this, control))
        {
            Destroy(control != null ? control : gameObject);
        }
    }
}
