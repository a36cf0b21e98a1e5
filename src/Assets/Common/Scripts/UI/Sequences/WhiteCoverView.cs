/*
 * A BlackCoverView that loads from the white cover prefab instead.
 */
using GameKit;
using UnityEngine;

public class WhiteCoverView : BlackCoverView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject> ("Prefabs/Common/WhiteCoverView"); }
    }
}
