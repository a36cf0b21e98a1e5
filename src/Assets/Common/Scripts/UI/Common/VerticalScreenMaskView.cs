/*
 * A UILayerView loaded from its prefab whose initialize, show and close hooks add nothing, so the
 * prefab alone defines it.
 */
using GameKit;
using UnityEngine;

public class VerticalScreenMaskView : UILayerView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Common/VerticalScreenMaskView"); }
    }

    override protected void initialize() {
    }

    override protected void show() {
    }

    override protected void close() {
    }
}
