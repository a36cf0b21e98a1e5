/*
 * Shows animations built from Script_SpriteStudio_Root prefabs, switching between several controls
 * and tracking which one is current. Initialize links each control ID in the config to the
 * resource prefab with the same name, and can build every parts root up front, hidden. Otherwise,
 * parts roots are created on first use and cached in controlIdPartsRootMap. A play request pauses
 * the current root at once, then on the next frame (or immediately while the object is inactive)
 * hides it, shows the root of the motion's control and starts the named animation. Initialize must
 * be called before any play method.
 */
using GameKit;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スプライトスタジオで作成されたアニメーションを扱うためのクラス
/// </summary>
public class SsMotion : MonoBehaviour
{
    private SsMotionResource resource;
    private SsMotionConfig config;
    private Dictionary<string, GameObject> controlIdPrefabMap;
    private Dictionary<string, Script_SpriteStudio_Root> controlIdPartsRootMap;
    private string currentControlId;

    /// <summary>
    /// 管理するmotionを設定する
    /// </summary>
    /// <param name="resource"></param>
    /// <param name="config"></param>
    /// <param name="createAllControls"></param>
    public void Initialize(SsMotionResource resource, SsMotionConfig config, bool createAllControls = true)
    {
        this.resource = resource;
        this.config = config;

        controlIdPrefabMap = new Dictionary<string, GameObject>();
        controlIdPartsRootMap = new Dictionary<string, Script_SpriteStudio_Root>();

        // Config IDs with no prefab of the same name are left out of controlIdPrefabMap; when
        // several prefabs share a name, the last one wins.
        foreach (KeyValuePair<string, string> kvp in config.ControlIDNameMap)
        {
            var controlID = kvp.Key;
            var controlName = kvp.Value;
            GameObject controlPrefab = null;

            foreach (GameObject item in resource.ControlPrefabs)
            {
                if (item.name == controlName)
                {
                    controlPrefab = item;
                }
            }

            if (controlPrefab != null)
            {
                controlIdPrefabMap.Add(controlID, controlPrefab);
            }
        }

        // With createAllControls, every config ID needs a matching prefab, or the dictionary
        // lookup in ShowOrCreatePartsRoot throws.
        if (createAllControls)
        {
            foreach (string _controlID in config.ControlIDNameMap.Keys)
            {
                Script_SpriteStudio_Root partsRoot = ShowOrCreatePartsRoot(_controlID);
                // Pre-built roots are hidden so that nothing shows until a motion plays.
                partsRoot.TrySetActive(false);
            }
        }
    }

    #region PlayMotion

    /// <summary>
    /// モーションをループ再生する
    /// </summary>
    /// <param name="motionName"></param>
    public void PlayLoopMotion(string motionName, int initialFrame = 0)
    {
        // The previous motion freezes now while the switch waits a frame, so it holds its pose
        // instead of playing on in the meantime.
        PausePrevMotion();

        PlayNextFrameIfActive(() => { PlayMotion(motionName, true, null, true, initialFrame); });
    }

    /// <summary>
    /// モーションを1回再生しdelegateに指定処理を実行する
    /// </summary>
    /// <param name="motionName"></param>
    public void PlayOnceMotion(string motionName, System.Action<string> callBack, int initialFrame = 0 )
    {
        PausePrevMotion();
        PlayNextFrameIfActive(() => { PlayMotion(motionName, false, callBack, true, initialFrame); });
    }

    private void PlayNextFrameIfActive(System.Action action)
    {
        // Unity cannot start a coroutine on an inactive GameObject, so an inactive object switches
        // at once.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(InvokeNextFrame(action));
        }
        else
        {
            action();
        }
    }

    private IEnumerator InvokeNextFrame(System.Action action)
    {
        yield return null;
        action();
    }

    private void PausePrevMotion()
    {
        if (string.IsNullOrEmpty(currentControlId))
        {
            return;
        }

        Script_SpriteStudio_Root prevPartsRoot;
        if (controlIdPartsRootMap.TryGetValue(currentControlId, out prevPartsRoot))
        {
            prevPartsRoot.AnimationPause(true);
        }
    }

    private void PlayMotion(string motionName, bool isLoop, System.Action<string> callBack, bool remainAfterCallBack, int initialFrame = 0)
    {
        // Because the current root is hidden first, a next motion on the same control has
        // ShowOrCreatePartsRoot turn that same root back on.
        if (currentControlId != null)
        {
            HidePartsRoot(currentControlId);
        }

        // An unknown motion name throws KeyNotFoundException from this lookup.
        string nextControlId = config.MotionNameMotionInfoMap[motionName].ControlID;
        Script_SpriteStudio_Root partsRoot = ShowOrCreatePartsRoot(nextControlId);
        string animationName = config.MotionNameMotionInfoMap[motionName].AnimationName;
        int animationID = partsRoot.IndexGetAnimation(animationName);

        // The play-count argument is 0 for looping and 1 for a single run. Clearing
        // FunctionPlayEnd removes any callback left by an earlier one-shot play of this root.
        if (isLoop)
        {
            partsRoot.FunctionPlayEnd = null;
            partsRoot.AnimationPlay(animationID, 0, initialFrame);
        }
        else
        {
            // The end callback receives this GameObject's name and returns remainAfterCallBack,
            // which both public callers pass as true.
            partsRoot.FunctionPlayEnd = (_root, _controlObject) =>
            {
                if (callBack != null)
                {
                    callBack(this.name);
                }

                return remainAfterCallBack;
            };

            partsRoot.AnimationPlay(animationID, 1, initialFrame);
        }

        // The current ID changes only when the deferred play runs, so a PausePrevMotion call made
        // before then still targets the old root.
        currentControlId = nextControlId;
    }

    #endregion

    #region anime parts

    private bool DoesPartsRootExist(string controlID)
    {
        return controlIdPartsRootMap.ContainsKey(controlID);
    }

    private void HidePartsRoot(string controlID)
    {
        Script_SpriteStudio_Root currentPartRoot;
        if (controlIdPartsRootMap.TryGetValue(controlID, out currentPartRoot))
        {
            currentPartRoot.TrySetActive(false);
        }
    }

    private Script_SpriteStudio_Root ShowOrCreatePartsRoot(string controlID)
    {
        Script_SpriteStudio_Root currentPartRoot;
        if (controlIdPartsRootMap.TryGetValue(controlID, out currentPartRoot))
        {
            currentPartRoot.TrySetActive(true);
            return currentPartRoot;
        }

        // Creation needs the prefab that Initialize found for this ID; the new root is cached, so
        // later calls only turn it on.
        Script_SpriteStudio_ControlPrefab controlPrefab
            = controlIdPrefabMap[controlID].GetComponent<Script_SpriteStudio_ControlPrefab>();
        GameObject prefabUnderControl = controlPrefab.PrefabUnderControl as GameObject;
        GameObject instance = GameObjectUtil.CreateGameObject(prefabUnderControl.gameObject, gameObject);
        currentPartRoot = instance.GetComponent<Script_SpriteStudio_Root>();

        controlIdPartsRootMap.Add(controlID, currentPartRoot);

        return currentPartRoot;
    }
    #endregion
}
