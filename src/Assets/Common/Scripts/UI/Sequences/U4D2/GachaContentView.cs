/*
 * A tweened popup loaded from its prefab, with nothing to set up in Initialize.
 */
using GameKit;
using UnityEngine;

public class GachaContentView : TweenView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject> ("Prefabs/Gacha/GachaContentView"); }
    }

    public void Initialize() {}
}
