/*
 * Lazily creates a Live2DService on first read of Live2DService, bound to this layer's GameObject.
 * After that it ticks the service every frame with the frame's delta time and clears it when the
 * layer closes. Until something reads the property, Update and close do nothing.
 */
using UnityEngine;

/// <summary>
/// Live2Dキャラクターを表示するレイヤーのView
/// 表示するキャラクターの管理は Live2DService が行う
/// </summary>
public class Live2DView : UILayerView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Common/Live2DView"); }
    }

    private Live2DService live2DService;

    public Live2DService Live2DService
    {
        get
        {
            if (live2DService == null)
            {
                live2DService = new Live2DService(gameObject);
            }
            return live2DService;
        }
    }

    private void Update()
    {
        if (live2DService != null)
        {
            live2DService.Update(Time.deltaTime);
        }
    }

    protected override void close()
    {
        if (live2DService != null)
        {
            live2DService.Clear();
        }
    }
}
