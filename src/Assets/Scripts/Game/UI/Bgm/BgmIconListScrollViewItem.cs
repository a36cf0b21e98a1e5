/*
 * Row of fixed BGM slots in a scrolling list; Capacity equals the slot count, so a caller can
 * split its BGM list into rows of that size. Initialize hides all slots, then fills them in
 * dictionary order with each BGM and its released flag, ignoring entries beyond Capacity.
 * SetNowSetting and SetVisible touch only slots holding a Bgm.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class BgmIconListScrollViewItem : MonoBehaviour
{
    [SerializeField]
    List<BgmScrollViewItem> bgmScrollViewItems;

    public int Capacity { get { return bgmScrollViewItems.Count; } }

    public void Initialize(Dictionary<Bgm, bool> bgmReleasedMap, Dictionary<string, Asset> assetDictionary, Action<Bgm> onClickBgm)
    {
        foreach (var item in bgmScrollViewItems)
        {
            UIUtil.TrySetActive(item, false);
        }
        var loopCount = 0;
        foreach (var map in bgmReleasedMap)
        {
            if (ListUtil.IsIndexInside(bgmScrollViewItems, loopCount))
            {
                var bgmScrollViewItem = bgmScrollViewItems[loopCount];
                bgmScrollViewItem.Initialize(map.Key, map.Value, assetDictionary, onClickBgm);
                UIUtil.TrySetActive(bgmScrollViewItem, true);
                bgmScrollViewItem.gameObject.AddComponent<ButtonEffectFunction>();
            }
            loopCount++;
        }
    }

    /// <summary>
    /// Marks the slot whose Bgm id matches as the current setting and clears the mark on the other
    /// filled slots.
    /// </summary>
    public void SetNowSetting(int bgmIdSelected)
    {
        foreach (var item in bgmScrollViewItems)
        {
            if (item.Bgm != null)
            {
                item.SetNowSetting(item.Bgm.Id == bgmIdSelected);
            }
        }
    }

    public void SetVisible(bool state)
    {
        foreach (var item in bgmScrollViewItems)
        {
            if (item.Bgm != null)
            {
                item.SetVisible(state);
            }
        }
    }

}
