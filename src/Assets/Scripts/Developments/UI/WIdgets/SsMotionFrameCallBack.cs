/*
 * Runs a callback once, when a parts root's animation reaches a given number of frames past its
 * start frame; if no root is passed, the one found among the children is used.
 */
using System;
using UnityEngine;

/// <summary>
/// Motionが特定のフレームに到達したら、delegateにセットした処理を実行する
/// </summary>
public class SsMotionFrameCallBack : MonoBehaviour
{
    private int frame;
    private Action frameCallback;
    private Script_SpriteStudio_Root partsRoot;

    public void Initialize(int frame, Action frameCallback, Script_SpriteStudio_Root partsRoot = null)
    {
        this.frame = frame;
        this.frameCallback = frameCallback;
        this.partsRoot = partsRoot;

        if (this.partsRoot == null)
        {
            this.partsRoot = GetComponentInChildren<Script_SpriteStudio_Root>();
        }
    }

    void Update()
    {
        if (frameCallback == null || partsRoot == null)
        {
            return;
        }

        // With frame 10 and a start frame of 0, the callback fires on the first Update where the
        // current frame is 10 or later.
        if (partsRoot.FrameNoNow >= partsRoot.FrameNoStart + frame)
        {
            // The field is cleared before the call, so the callback fires once, and a callback
            // that calls Initialize again keeps its new callback.
            Action temp = frameCallback;
            frameCallback = null;
            temp();
        }
    }
}
