/*
 * A UILayerView that adds a prefab loader; several views derive from it.
 */
using UnityEngine;

public class PlainView : UILayerView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject> ("Prefabs/Common/PlainView"); }
    }
}
