/*
 * Holds what SsMotion needs for one animation set: a key, the config text asset and the control
 * prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

public class SsMotionResource
{
    public SsMotionResource(string key, TextAsset configTextAsset, List<GameObject> controlPrefabs = null)
    {
        Key = key;
        ConfigTextAsset = configTextAsset;
        // The prefab list may be left null here, but SsMotion.Initialize iterates it, so it must
        // be set before use.
        ControlPrefabs = controlPrefabs;
    }

    public SsMotionResource(string key, TextAsset configTextAsset, GameObject controlPrefab)
    {
        Key = key;
        ConfigTextAsset = configTextAsset;
        ControlPrefabs = new List<GameObject>()
        {
            controlPrefab
        };
    }

    public string Key { get; private set; }
    public TextAsset ConfigTextAsset { get; private set; }

    public List<GameObject> ControlPrefabs { set; get; }
}
