/*
 * Spawns SpriteStudio animation objects under a serialized draw manager and plays them once or in
 * a loop, starting from a control prefab, a Resources path, or a Script_SpriteStudio_Root prefab.
 * Each play builds a holder GameObject at the given local position with the instantiated parts
 * root as its child, and returns null when the named animation is not found. Play-once variants
 * install an end handler that runs the caller's callback and can destroy the holder; loop variants
 * install none. SsMotionManager lazily creates an SsMotionService that shares the same draw
 * manager.
 */
using System;
using UnityEngine;

public class SsMotionView : UILayerView
{
    public static GameObject Prefab
    {
        get
        {
            // Loaded from Resources on every access; nothing is cached here.
            return Resources.Load<GameObject>("Prefabs/Common/SsMotionView");
        }
    }

    [SerializeField]
    private GameObject drawManager;

    private SsMotionService ssMotionManager;

    public SsMotionService SsMotionManager
    {
        get
        {
            if (ssMotionManager == null) {
                // Created as a child of this view and given the same draw manager, so its holders
                // share a parent with the ones the Play methods create.
                ssMotionManager = GameKit.GameObjectUtil.CreateGameObject<SsMotionService>(this.gameObject);
                ssMotionManager.Initialize(drawManager);
            }
            return ssMotionManager;
        }
    }

    public GameObject PlayOnce(GameObject controlPrefab, Vector3 position, bool deleteAfterPlay = true, Action<GameObject> callBack = null)
    {
        return PlayOnce(controlPrefab, null, position, deleteAfterPlay, callBack);
    }

    public GameObject PlayOnce(GameObject controlPrefab, string animationName, Vector3 position, bool deleteAfterPlay, Action<GameObject> callBack = null)
    {
        GameObject baseObject = CreateBaseObject(controlPrefab, position);
        Script_SpriteStudio_Root partsRoot = CreatePartsRoot(baseObject, controlPrefab);

        // With no name, index 0 is used, so the first animation in the package plays.
        int indexAnimationPackage = 0;
        if (animationName != null)
        {
            indexAnimationPackage = partsRoot.IndexGetAnimation(animationName);
        }

        // A negative index is treated as not found: the holder is destroyed so nothing is left
        // behind, and the caller gets null.
        if (indexAnimationPackage < 0)
        {
            UnityEngine.Object.Destroy(baseObject);
            return null;
        }

        // The second argument is 1 here and 0 in the PlayLoop variants; this is the only
        // difference in the play call between once and loop.
        partsRoot.AnimationPlay(indexAnimationPackage, 1, 0, 0.0f,
            Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);

        // Set after AnimationPlay. The callback receives the handler's second argument, whereas
        // the Script_SpriteStudio_Root overload passes the holder instead.
        partsRoot.FunctionPlayEnd = (_root, _object) =>
        {
            if (callBack != null)
            {
                callBack(_object);
            }
            if (deleteAfterPlay)
            {
                UnityEngine.Object.Destroy(baseObject);
            }
            return true;
        };

        return baseObject;
    }

    public GameObject PlayOnce(string motionControlPrefabPath, string animationName, Vector3 position, bool closeAfterPlay = true, Action<GameObject> callBack = null)
    {
        GameObject motionControlPrefab = Resources.Load(motionControlPrefabPath) as GameObject;
        return PlayOnce(motionControlPrefab, animationName, position, closeAfterPlay, callBack);
    }

    public GameObject PlayLoop(GameObject controlPrefab, Vector3 position)
    {
        return PlayLoop(controlPrefab, null, position);
    }

    public GameObject PlayLoop(GameObject controlPrefab, string animationName, Vector3 position)
    {
        GameObject baseObject = CreateBaseObject(controlPrefab, position);
        Script_SpriteStudio_Root partsRoot = CreatePartsRoot(baseObject, controlPrefab);

        int indexAnimationPackage = 0;
        if (animationName != null)
        {
            indexAnimationPackage = partsRoot.IndexGetAnimation(animationName);
        }

        if (indexAnimationPackage < 0)
        {
            UnityEngine.Object.Destroy(baseObject);
            return null;
        }

        partsRoot.AnimationPlay(indexAnimationPackage, 0, 0, 0.0f,
            Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);

        // No end handler is installed, so nothing destroys a looping holder; the caller owns it
        // and must destroy it.
        partsRoot.FunctionPlayEnd = null;

        return baseObject;
    }

    public GameObject PlayLoop(string motionControlPrefabPath, string animationName, Vector3 position)
    {
        GameObject motionControlPrefab = Resources.Load(motionControlPrefabPath) as GameObject;
        return PlayLoop(motionControlPrefab, animationName, position);
    }

    private GameObject CreateBaseObject(GameObject controlPrefab, Vector3 position)
    {
        GameObject baseObject = new GameObject(controlPrefab.name);
        // Parents to the serialized draw manager, so position is local to it.
        baseObject.transform.parent = drawManager.transform;
        baseObject.transform.localPosition = position;
        baseObject.transform.localScale = Vector3.one;

        return baseObject;
    }

    private Script_SpriteStudio_Root CreatePartsRoot(GameObject baseObject, GameObject controlPrefab)
    {
        // The control prefab must carry Script_SpriteStudio_ControlPrefab; its PrefabUnderControl
        // is what gets instantiated.
        GameObject partsRootPrefab = controlPrefab.GetComponent<Script_SpriteStudio_ControlPrefab>().PrefabUnderControl as GameObject;
        GameObject partsRootObject = GameKit.GameObjectUtil.CreateGameObject(partsRootPrefab, baseObject.gameObject);
        Script_SpriteStudio_Root partsRoot = partsRootObject.GetComponent<Script_SpriteStudio_Root>();
        // Reset so the animation sits exactly at the holder's position and scale, whatever the
        // prefab's own transform was.
        partsRoot.transform.localPosition = Vector3.zero;
        partsRoot.transform.localScale = Vector3.one;

        return partsRoot;
    }

    public GameObject PlayOnce(Script_SpriteStudio_Root partsRootPrefab, Vector3 position, bool deleteAfterPlay = true, Action<GameObject> callBack = null)
    {
        return PlayOnce(partsRootPrefab, null, position, deleteAfterPlay, callBack);
    }

    public GameObject PlayOnce(Script_SpriteStudio_Root partsRootPrefab, string animationName, Vector3 position, bool deleteAfterPlay, Action<GameObject> callBack = null)
    {
        // The holder is named after the root prefab, since there is no control prefab here.
        GameObject baseObject = CreateBaseObject(partsRootPrefab.name, position);
        Script_SpriteStudio_Root partsRoot = CreatePartsRoot(baseObject, partsRootPrefab);

        int indexAnimationPackage = 0;
        if (animationName != null)
        {
            indexAnimationPackage = partsRoot.IndexGetAnimation(animationName);
        }

        if (indexAnimationPackage < 0)
        {
            UnityEngine.Object.Destroy(baseObject);
            return null;
        }

        partsRoot.AnimationPlay(indexAnimationPackage, 1, 0, 0.0f,
            Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);

        partsRoot.FunctionPlayEnd = (_root, _object) =>
        {
            if (callBack != null)
            {
                // Passes the holder, not the handler's object argument, so callers get the same
                // object this method returned.
                callBack(baseObject);
            }
            if (deleteAfterPlay)
            {
                UnityEngine.Object.Destroy(baseObject);
            }
            return true;
        };

        return baseObject;
    }

    /// <summary>
    /// loopなら止めるまで始めから繰り返し(一回りごとにactionを呼ぶ)、でなければ一回再生して消す
    /// </summary>
    public GameObject PlayOnce(Script_SpriteStudio_Root prefab, Vector3 position, Action<GameObject> action, bool loop)
    {
        // In loop mode deleteAfterPlay is false, so the holder survives each pass.
        GameObject baseObject = PlayOnce(prefab, null, position, !loop, action);
        // A null result means the animation was not found, so there is no root to wrap.
        if (loop && baseObject != null)
        {
            Script_SpriteStudio_Root partsRoot = baseObject.GetComponentInChildren<Script_SpriteStudio_Root>();
            // Keeps the handler installed above so the caller's action still runs on each pass
            // before playback restarts.
            var playEnd = partsRoot.FunctionPlayEnd;
            partsRoot.FunctionPlayEnd = (_root, _object) =>
            {
                playEnd(_root, _object);
                // The parameterless AnimationPlay restarts playback from the end handler, giving a
                // loop that fires the action every cycle until the caller destroys the holder.
                _root.AnimationPlay();
                return true;
            };
        }
        return baseObject;
    }

    public GameObject PlayLoop(Script_SpriteStudio_Root partsRootPrefab, Vector3 position)
    {
        return PlayLoop(partsRootPrefab, null, position);
    }

    public GameObject PlayLoop(Script_SpriteStudio_Root partsRootPrefab, string animationName, Vector3 position)
    {
        GameObject baseObject = CreateBaseObject(partsRootPrefab.name, position);
        Script_SpriteStudio_Root partsRoot = CreatePartsRoot(baseObject, partsRootPrefab);

        int indexAnimationPackage = 0;
        if (animationName != null)
        {
            indexAnimationPackage = partsRoot.IndexGetAnimation(animationName);
        }

        if (indexAnimationPackage < 0)
        {
            UnityEngine.Object.Destroy(baseObject);
            return null;
        }

        partsRoot.AnimationPlay(indexAnimationPackage, 0, 0, 0.0f,
            Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);

        partsRoot.FunctionPlayEnd = null;

        return baseObject;
    }

    private GameObject CreateBaseObject(string name, Vector3 position)
    {
        GameObject baseObject = new GameObject(name);
        baseObject.transform.parent = drawManager.transform;
        baseObject.transform.localPosition = position;
        baseObject.transform.localScale = Vector3.one;

        return baseObject;
    }

    private Script_SpriteStudio_Root CreatePartsRoot(GameObject baseObject, Script_SpriteStudio_Root partsRootPrefab)
    {
        // Instantiates the root prefab itself as the holder's child, with no control prefab step.
        GameObject partsRootObject = GameKit.GameObjectUtil.CreateGameObject(partsRootPrefab.gameObject, baseObject.gameObject);
        Script_SpriteStudio_Root partsRoot = partsRootObject.GetComponent<Script_SpriteStudio_Root>();
        partsRoot.transform.localPosition = Vector3.zero;
        partsRoot.transform.localScale = Vector3.one;

        return partsRoot;
    }

    /// <summary>
    /// The UILayerView lifecycle overrides do nothing for this view.
    /// </summary>
    protected override void initialize()
    {
    }

    protected override void show()
    {
    }

    protected override void close()
    {
    }
}
