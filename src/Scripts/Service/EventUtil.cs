/*
 * Collects every GKUILayer in the scene that is active in the hierarchy and not listed in
 * exceptLayers, then orders the result by LayerDepth.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// 画面演出の対象を選ぶための補助
/// </summary>
public static class EventUtil
{
    /// <summary>
    /// 表示中の全レイヤーのうち、exceptLayers に含まれないもの(深度順)
    /// </summary>
    public static List<GKUILayer> ActiveLayersWithExceptLayers(List<GKUILayer> exceptLayers)
    {
        var result = new List<GKUILayer>();
        foreach (GKUILayer layer in UnityEngine.Object.FindObjectsOfType<GKUILayer>())
        {
            if (layer == null || !layer.gameObject.activeInHierarchy)
            {
                continue;
            }
            if (exceptLayers != null && exceptLayers.Contains(layer))
            {
                continue;
            }
            result.Add(layer);
        }
        // Lowest LayerDepth comes first; a null exceptLayers excludes nothing.
        result.Sort((a, b) => a.LayerDepth.CompareTo(b.LayerDepth));
        return result;
    }
}
