/*
 * Loads sprite-animation motions from JSON config text assets and keeps one hidden, off-screen
 * holder GameObject per key under the draw manager, then shows, moves and plays motions on those
 * holders by key. Ready parses each resource's config in a coroutine and, when it finishes, adds
 * an SsMotion component to a new holder per resource; the asset-map overload first finds the
 * config and control prefabs inside each Asset. Initialize must run before Ready so new holders
 * have a parent. Move keeps one callback record per key, and a newer Move on the same key disables
 * the older one.
 */
using GameKit;
using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CielaSpike;

public class SsMotionService : MonoBehaviour
{
    /// <summary>
    /// Name of the TextAsset looked up inside each Asset; assets that lack it are skipped by
    /// SetConfigTextAsset and never get a holder.
    /// </summary>
    private static readonly string configFileName = "config";

    private GameObject drawManager;
    /// <summary>
    /// Holders keyed by resource key. Public lookups index this map directly, so an unknown key
    /// throws KeyNotFoundException, and InitializeSsMotions throws ArgumentException if a key is
    /// readied again without Clear in between.
    /// </summary>
    private Dictionary<string, GameObject> baseObjectMap = new Dictionary<string, GameObject>();
    /// <summary>
    /// Latest Move callback record per key; replacing an entry first sets the old record's enable
    /// to false so its queued task does nothing.
    /// </summary>
    private Dictionary<string, CallBackWithEnable> callBacks = new Dictionary<string, CallBackWithEnable>();

    /// <summary>
    /// 初期化.
    /// </summary>
    /// <param name="drawManager">表示物のリソースが保管されているオブジェクト</param>
    public void Initialize(GameObject drawManager)
    {
        this.drawManager = drawManager;
    }

    /// <summary>
    /// SSモーションをReadyする（アセットバンドルを切るときは使用できないため、Ready(Dictionary<string, Asset> ssMotionAssetMap, System.Action completion)を使ってください）
    /// </summary>
    public void Ready(SsMotionResource ssMotionResource, System.Action completion)
    {
        // Wraps the single resource so it takes the same path as the list overload.
        List<SsMotionResource> ssMotionResources = new List<SsMotionResource>() { ssMotionResource };
        Ready(ssMotionResources, completion);
    }

    public void Ready(List<SsMotionResource> ssMotionResources, System.Action completion)
    {
        // Filled by ParseConfigText and read only in the completion callback, after the coroutine
        // has finished.
        Dictionary<string, SsMotionConfig> ssMotionConfigMap = new Dictionary<string, SsMotionConfig>();
        AsyncTaskRunner.RunCoroutine(ParseConfigText(ssMotionResources, ssMotionConfigMap), () =>
        {
            InitializeSsMotions(ssMotionResources, ssMotionConfigMap);
            completion();
        });
    }

    /// <summary>
    /// SSモーションをReadyする
    /// </summary>
    public void Ready(Dictionary<string, Asset> ssMotionAssetMap, System.Action completion)
    {
        List<SsMotionResource> ssMotionResources = new List<SsMotionResource>();
        Dictionary<string, SsMotionConfig> ssMotionConfigMap = new Dictionary<string, SsMotionConfig>();

        // Runs synchronously before parsing, so the list holds only keys whose Asset contained the
        // config TextAsset; other keys in the map are ignored by every later step.
        SetConfigTextAsset(ssMotionAssetMap, ssMotionResources);

        AsyncTaskRunner.RunCoroutine(ParseConfigText(ssMotionResources, ssMotionConfigMap), () =>
        {
            // Needs the parsed configs because control prefab names come from each config's
            // ControlIDNameMap, so it must run after ParseConfigText and before
            // InitializeSsMotions.
            SetControlPrefabs(ssMotionAssetMap, ssMotionResources, ssMotionConfigMap);
            InitializeSsMotions(ssMotionResources, ssMotionConfigMap);
            completion();
        });
    }

    /// <summary>
    /// アセットからConfigを読み込む
    /// </summary>
    private void SetConfigTextAsset(Dictionary<string, Asset> ssMotionAssetMap, List<SsMotionResource> ssMotionResources)
    {
        foreach (KeyValuePair<string, Asset> pair in ssMotionAssetMap)
        {
            TextAsset textAsset = pair.Value.GetObject<TextAsset>(configFileName);
            if (textAsset != null)
            {
                ssMotionResources.Add(new SsMotionResource(pair.Key, textAsset));
            }
        }
    }

    /// <summary>
    /// アセットからControlPrefabを読み込む
    /// </summary>
    private void SetControlPrefabs(Dictionary<string, Asset> ssMotionAssetMap, List<SsMotionResource> ssMotionResources, Dictionary<string, SsMotionConfig> ssMotionConfigMap)
    {
        foreach (SsMotionResource ssMotionResource in ssMotionResources)
        {
            // Every key in the resource list came from this map in SetConfigTextAsset, so this
            // lookup always finds an entry.
            Asset asset = ssMotionAssetMap[ssMotionResource.Key];
            List<GameObject> controlPrefabs = new List<GameObject>();
            // Prefabs are added in the order ControlIDNameMap enumerates its entries, so positions
            // in ControlPrefabs follow that order.
            foreach (KeyValuePair<string, string> ckp in ssMotionConfigMap[ssMotionResource.Key].ControlIDNameMap)
            {
                string controlName = ckp.Value;
                controlPrefabs.Add(asset.GetObject<GameObject>(controlName));
            }
            ssMotionResource.ControlPrefabs = controlPrefabs;
        }
    }

    /// <summary>
    /// TextAssetからConfigを読み取って、SsMotionConfigにして返す
    /// </summary>
    IEnumerator ParseConfigText(List<SsMotionResource> ssMotionResources, Dictionary<string, SsMotionConfig> ssMotinConfigMap)
    {
        // Switches to the Unity main thread first, so the map is cleared and each TextAsset is
        // read there.
        yield return Ninja.JumpToUnity;
        ssMotinConfigMap.Clear();

        foreach (SsMotionResource ssMotionResource in ssMotionResources)
        {
            string jsonText = ssMotionResource.ConfigTextAsset.text;

            // Only JSON deserialization and config construction run on the background thread; the
            // loop returns to the main thread before the next TextAsset read.
            yield return Ninja.JumpBack;
            IDictionary DeserializedObject = (IDictionary)Json.Deserialize(jsonText);
            // Add throws if two resources share a key.
            ssMotinConfigMap.Add(ssMotionResource.Key, new SsMotionConfig(DeserializedObject));
            yield return Ninja.JumpToUnity;
        }
    }

    /// <summary>
    /// SsMotionを生成する
    /// </summary>
    private void InitializeSsMotions(List<SsMotionResource> ssMotionResources, Dictionary<string, SsMotionConfig> ssMotionConfigMap)
    {
        foreach (SsMotionResource ssMotionResource in ssMotionResources)
        {
            // The holder starts inactive and off-screen, so nothing is visible until Show.
            GameObject baseObject = CreateBaseObject(ssMotionResource.Key);

            SsMotion ssMotion = baseObject.AddComponent<SsMotion>();
            ssMotion.Initialize(ssMotionResource, ssMotionConfigMap[ssMotionResource.Key], true);
            baseObjectMap.Add(ssMotionResource.Key, baseObject);
        }
    }

    private GameObject CreateBaseObject(string name)
    {
        GameObject baseObject = new GameObject(name);
        // Parents to the draw manager given to Initialize, so holders share its local space.
        baseObject.transform.parent = drawManager.transform;
        baseObject.transform.localPosition = TweenUtil.OffScreenPosition();
        baseObject.transform.localScale = Vector3.one;
        baseObject.SetActive(false);
        return baseObject;
    }

    /// <summary>
    /// SSモーションをクリアする
    /// </summary>
    public void Clear()
    {
        // Destroy takes effect later in the frame, but the map is emptied at once so the same keys
        // can be readied again.
        foreach (KeyValuePair<string, GameObject> pair in baseObjectMap)
        {
            UnityEngine.Object.Destroy(pair.Value);
        }
        baseObjectMap.Clear();
    }

    public GameObject GetBaseObject(string name)
    {
        // Throws KeyNotFoundException for an unknown name; check with Contains first.
        return baseObjectMap[name];
    }

    public bool Contains(string name)
    {
        return baseObjectMap.ContainsKey(name);
    }

    public bool IsActive(string name)
    {
        // The null check catches a holder Unity has already destroyed; an unknown key still
        // throws.
        return baseObjectMap[name] != null && baseObjectMap[name].activeSelf;
    }

    public void Show(string name, Vector3 position, Vector3 rotation, Vector3 scale)
    {
        // Each overload calls the shorter one, so position with jitter and activation are applied
        // first, then scale, then rotation.
        Show(name, position, scale);
        baseObjectMap[name].transform.localRotation = Quaternion.Euler(rotation);
    }

    public void Show(string name, Vector3 position, Vector3 scale)
    {
        Show(name, position);
        baseObjectMap[name].transform.localScale = scale;
    }

    public void Show(string name, Vector3 position)
    {
        GameObject baseObject = baseObjectMap[name];
        // Adds a random z offset between 0 and 1; for example (10, 20, 0) may become (10, 20,
        // 0.37), so holders shown at the same spot get different depths.
        baseObject.transform.localPosition = position + GetRandomVector3();
        baseObject.SetActive(true);
    }

    public void Hide(string name)
    {
        // Unlike Show, this tolerates a destroyed holder, but an unknown key still throws.
        if (baseObjectMap[name] != null) {
            baseObjectMap[name].SetActive(false);
        }
    }

    #region Play

    public Vector3 GetLocalPosition(string name)
    {
        return baseObjectMap[name].transform.localPosition;
    }

    public void PlayLoopMotion(string name, string motionName, int initialFrame = 0)
    {
        Play(name, motionName, true, null, initialFrame);
    }

    public void PlayOnceMotion(string name, string motionName, System.Action<string> callBack, int initialFrame = 0)
    {
        Play(name, motionName, false, callBack, initialFrame);
    }

    /// <summary>
    /// Uses the SsMotion component InitializeSsMotions added to the holder; loop plays pass no
    /// callback.
    /// </summary>
    private void Play(string name, string motionName, bool isLoop, System.Action<string> callBack = null, int initialFrame = 0)
    {

        LogUtil.DebugLog(string.Format("key : {0} / motion : {1} ", name, motionName));
        SsMotion ssMotion = baseObjectMap[name].GetComponent<SsMotion>();
        if (isLoop)
        {
            ssMotion.PlayLoopMotion(motionName, initialFrame);
        }
        else
        {
            ssMotion.PlayOnceMotion(motionName, callBack, initialFrame);
        }
    }
    #endregion

    #region Move

    public void Move(string name, Vector3 position, float time, System.Action<string> callBack = null, iTween.EaseType easeType = iTween.EaseType.linear)
    {

        LogUtil.DebugLog(string.Format("key : {0} / move", name));
        GameObject baseObject = baseObjectMap[name];
        // The target gets the same random z offset as Show, and the move is in local space
        // relative to the draw manager.
        iTween.MoveTo(baseObject, iTween.Hash(
            "name", name,
            "position", position + GetRandomVector3(),
            "islocal", true,
            "time", time,
            "easeType", easeType
        ));

        // A fresh record per call means the queued task below holds this call's record, not
        // whatever the map later contains.
        CallBackWithEnable cbe = new CallBackWithEnable();
        cbe.callBack = callBack;
        cbe.enable = true;

        if (callBacks.ContainsKey(name))
        {
            // Disabling the previous record stops a still-pending callback from an earlier Move on
            // this key from firing.
            callBacks[name].enable = false;
            callBacks[name] = cbe;
        }
        else
        {
            callBacks.Add(name, cbe);
        }

        // With no callback nothing is queued, but the new record still replaces and disables the
        // previous one.
        if (callBack != null) {
            // The first entry is empty and is given the move time, the second is given 0; the
            // callback runs from the second entry only if its record is still enabled.
            var dic = Service<TaskChainService>.SharedInstance.TaskQueue();
            dic.Add(() =>
            {
            }, time);

            dic.Add(() =>
            {
                if (cbe.enable)
                {
                    cbe.callBack(name);
                }
            }, 0);

            Service<TaskChainService>.SharedInstance.DoTaskChain(dic);
        }
    }

    protected Vector3 GetRandomVector3()
    {
        // Only z is randomized, in the range 0 to 1; x and y stay 0.
        return new Vector3(0, 0, UnityEngine.Random.value);
    }

    /// <summary>
    /// Lets a later Move cancel an earlier callback by flipping enable, since the queued task keeps
    /// a reference to this object.
    /// </summary>
    protected class CallBackWithEnable
    {
        public System.Action<string> callBack;
        public bool enable;
    }
    #endregion
}
