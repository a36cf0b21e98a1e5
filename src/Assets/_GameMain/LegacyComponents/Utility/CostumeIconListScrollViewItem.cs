/*
 * One row of costume slots in a scroll list. Initialize hides every slot, then fills slots in the
 * map's enumeration order, showing each filled slot and giving it a button effect. Entries beyond
 * Capacity are skipped. SetNowWearing and SetVisible then act only on slots that hold a costume.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CostumeIconListScrollViewItem : MonoBehaviour
{
    [SerializeField]
    List<CostumeScrollViewItem> costumeScrollViewItems;
    public int Capacity
    {
        get { return costumeScrollViewItems.Count; }
    }

    /// <summary>
    /// リストアイテムを初期化する
    /// </summary>
    public void Initialize(Dictionary<Costume, UserCostume> userCostumeMap, Dictionary<string, Asset> assetDictionary, Action<Costume> onClickCostume)
    {
        foreach(var item in costumeScrollViewItems)
        {
            UIUtil.TrySetActive(item, false);
        }
        int i = 0;
        // With 4 slots and 6 entries the last two entries are ignored; with 2 entries, slots 2 and
        // 3 stay hidden.
        foreach(var pair in userCostumeMap)
        {
            if(ListUtil.IsIndexInside(costumeScrollViewItems, i))
            {
                var item = costumeScrollViewItems[i];
                item.Initialize(pair.Key, pair.Value, assetDictionary, onClickCostume);
                UIUtil.TrySetActive(item, true);
                item.gameObject.AddComponent<ButtonEffectFunction>();
            }
            i++;
        }
    }

    /// <summary>
    /// 現在装着しているスキンかどうかを指定する
    /// </summary>
    public void SetNowWearing(int costumeIdSelected)
    {
        foreach(var item in costumeScrollViewItems)
        {
            if(item.Costume != null)
            {
                // Only the slot whose costume Id matches is marked as worn; every other slot with
                // a costume is cleared.
                item.SetNowWearing(item.Costume.Id == costumeIdSelected);
            }
        }
    }

    public void SetVisible(bool state)
    {
        foreach(var item in costumeScrollViewItems)
        {
            if(item.Costume != null)
            {
                item.SetVisible(state);
            }
        }
    }
}
