/*
 * A layer view with no setup, show or close behaviour of its own; it only supplies its prefab from
 * Resources.
 */
using GameKit;
using UnityEngine;

public class HorizontalScreenMaskView : UILayerView
{
  public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Common/HorizontalScreenMaskView"); } }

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
