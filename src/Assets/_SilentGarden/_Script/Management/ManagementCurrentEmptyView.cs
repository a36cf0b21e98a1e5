/*
 * An empty-state view with no behavior of its own, whose prefab is loaded from Resources.
 */
using UnityEngine;

public class ManagementCurrentEmptyView : PlainView
{
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Management/ManagementCurrentEmptyView"); } }
}
