/*
 * Snapshots the world and local positions of a serialized list of transforms, keyed by each
 * object's name, and returns them by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class PositionStore : MonoBehaviour
{
    [SerializeField]
    private List<Transform> positions;

    private Dictionary<string, Vector3> worldPositionDictionary;
    private Dictionary<string, Vector3> localPositionDictionary;

    /// <summary>
    /// Must run before any lookup. Positions are copied at this point, so later moves are not seen,
    /// and two objects with the same name make Add throw.
    /// </summary>
    public void Initialize()
    {
        this.worldPositionDictionary = new Dictionary<string, Vector3>();
        this.localPositionDictionary = new Dictionary<string, Vector3>();

        foreach (Transform transform in this.positions)
        {
            this.worldPositionDictionary.Add(transform.gameObject.name, transform.position);
            this.localPositionDictionary.Add(transform.gameObject.name, transform.localPosition);
        }
    }

    public Vector3 LocalPosition(string key)
    {
        // A missing key returns Vector3.zero.
        Vector3 val = Vector3.zero;

        this.localPositionDictionary.TryGetValue(key, out val);

        return val;
    }

    public Vector3 WorldPosition(string key)
    {
        Vector3 val = Vector3.zero;

        this.worldPositionDictionary.TryGetValue(key, out val);

        return val;
    }
}
