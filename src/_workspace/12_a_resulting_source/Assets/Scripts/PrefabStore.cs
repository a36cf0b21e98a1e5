/*
 * Indexes the serialized prefabs by name in Awake and returns the prefab for a name, or null when
 * none matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabStore : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> prefabs;

    private Dictionary<string, GameObject> prefabDictionary;

    private void Awake()
    {
        this.prefabDictionary = new Dictionary<string, GameObject>();

        foreach (GameObject prefab in this.prefabs)
        {
            // Two prefabs with the same name make Add throw.
            this.prefabDictionary.Add(prefab.name, prefab);
        }
    }

    public GameObject Prefab(string key)
    {
        GameObject val = null;

        this.prefabDictionary.TryGetValue(key, out val);

        return val;
    }
}
