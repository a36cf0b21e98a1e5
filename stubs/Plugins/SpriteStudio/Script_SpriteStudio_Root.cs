// Stand-in for SpriteStudio 5 Player for Unity's Script_SpriteStudio_Root (animation player component).
using System.Collections.Generic;
using Library_SpriteStudio;
using UnityEngine;

/// <summary>
/// Plays SpriteStudio animations. From the frame after AnimationPlay the animation advances at its frame rate
/// (unless paused); FunctionUserData is called for each user data whose frame it passes, in frame order, and
/// once it has played its times through, FunctionPlayEnd; a looping one (times 0) never ends. With no animation
/// data (ListAnimation) every animation is a blank one-frame placeholder, which ends on the next frame's Update.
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

    /// <summary>The animations of this root by name, with the user data each carries.</summary>
    public Library_SpriteStudio.Data.Animation[] ListAnimation;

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
    float framePosition;
    float rateSpeed = 1f;
    int timesPlayed;
    int indexUserData;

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
    /// Index of the animation with the given name; -1 when there is none. With no animation data every name
    /// stands for a blank animation: a name not seen before is given the next index.
    /// </summary>
    public int IndexGetAnimation(string name)
    {
        if (name == null)
        {
            return -1;
        }
        if (ListAnimation != null && ListAnimation.Length > 0)
        {
            return System.Array.FindIndex(ListAnimation, animation => animation != null && animation.Name == name);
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
        if (rateSpeed > 0f)
        {
            this.rateSpeed = rateSpeed;
        }
        // Style, labels and offsets are not played: the whole animation is the range.
        Library_SpriteStudio.Data.Animation animation = AnimationData();
        frameNoStart = 0;
        frameNoEnd = animation == null ? 0 : Mathf.Max(0, animation.CountFrame - 1);
        frameNoNow = Mathf.Clamp(frameNoStart + (frameInitial < 0 ? 0 : frameInitial), frameNoStart, frameNoEnd);
        framePosition = frameNoNow;
        timesPlayed = 0;
        indexUserData = 0;
        while (animation != null && animation.ListUserData != null && indexUserData < animation.ListUserData.Length
            && animation.ListUserData[indexUserData].FrameNo < frameNoNow)
        {
            indexUserData++;
        }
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
        return MaterialTable.TextureCount(TableMaterial, CountColorOperation);
    }

    /// <summary>The material drawing the given texture with the given colour operation; null when absent.</summary>
    public Material MaterialGet(int indexTexture, KindColorOperation kindOperation)
    {
        return MaterialTable.Get(TableMaterial, CountColorOperation, indexTexture, (int)kindOperation);
    }

    /// <summary>Replaces the given texture's materials by copies drawing the new texture.</summary>
    public bool TextureChangeTableMaterial(int indexTexture, Texture texture)
    {
        return MaterialTable.Change(TableMaterial, CountColorOperation, indexTexture, texture);
    }

    Library_SpriteStudio.Data.Animation AnimationData()
    {
        if (ListAnimation == null || indexAnimation < 0 || indexAnimation >= ListAnimation.Length)
        {
            return null;
        }
        return ListAnimation[indexAnimation];
    }

    void Update()
    {
        if (!playing || paused || Time.frameCount <= framePlayed)
        {
            return;
        }
        Library_SpriteStudio.Data.Animation animation = AnimationData();
        int framePerSecond = animation == null || animation.FramePerSecond <= 0 ? 60 : animation.FramePerSecond;
        framePosition += Time.deltaTime * framePerSecond * rateSpeed;
        while (true)
        {
            while (animation != null && animation.ListUserData != null && indexUserData < animation.ListUserData.Length
                && animation.ListUserData[indexUserData].FrameNo <= framePosition)
            {
                Library_SpriteStudio.Data.KeyUserData key = animation.ListUserData[indexUserData++];
                frameNoNow = Mathf.Clamp(key.FrameNo, frameNoStart, frameNoEnd);
                FunctionCallBackUserData userData = FunctionUserData;
                if (userData != null)
                {
                    Library_SpriteStudio.Data.AttributeUserData data = new Library_SpriteStudio.Data.AttributeUserData();
                    data.Text = key.Text;
                    userData(this, name, 0, indexAnimation, frameNoNow, key.FrameNo, data, false);
                }
                // A user data callback may pause, stop, replay or destroy the animation.
                if (!playing || Time.frameCount <= framePlayed || this == null)
                {
                    return;
                }
                if (paused)
                {
                    framePosition = frameNoNow;
                    return;
                }
            }
            if (framePosition <= frameNoEnd)
            {
                frameNoNow = Mathf.Clamp((int)framePosition, frameNoStart, frameNoEnd);
                return;
            }
            timesPlayed++;
            if (timesPlay != 0 && timesPlayed >= timesPlay)
            {
                break;
            }
            // The next time through starts over from the first frame.
            framePosition -= frameNoEnd - frameNoStart + 1;
            indexUserData = 0;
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
