/*
 * Shows one row of background choices using a fixed set of pre-placed slots, so Capacity (the
 * number of slots) caps how many backgrounds a row can hold. Initialize hides every slot, then
 * fills the slots from the map in its enumeration order. Release, SetNowSetting and SetVisible act
 * only on slots that carry a background and pass the call through to them.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundIconListScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private List<BackgroundScrollViewItem> backgroundScrollViewItems;

    public int Capacity { get { return this.backgroundScrollViewItems.Count; } }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize(
        Dictionary<Background, UserBackground> userBackgroundMap,
        Dictionary<string, Asset> assetDictionary,
        System.Action<Background> onClickBackground)
    {
        // Hiding every slot first stops slots from an earlier fill staying visible when the new
        // map is shorter.
        foreach (BackgroundScrollViewItem backgroundScrollViewItem in this.backgroundScrollViewItems)
        {
            backgroundScrollViewItem.TrySetActive(false);
        }

        int index = 0;
        // Entries beyond Capacity are skipped; for example, with 4 slots and 6 entries the last
        // two entries are not shown.
        foreach (KeyValuePair<Background, UserBackground> kv in userBackgroundMap)
        {
            if (this.backgroundScrollViewItems.IsIndexInside(index))
            {
                // スクロールビューのアイテムに情報を反映.
                BackgroundScrollViewItem backgroundScrollViewItem = this.backgroundScrollViewItems[index];
                backgroundScrollViewItem.Initialize(kv.Key, kv.Value, assetDictionary, onClickBackground);

                // アイテムを表示
                backgroundScrollViewItem.TrySetActive(true);

                // 長押し対応
                backgroundScrollViewItem.gameObject.AddComponent<ButtonEffectFunction>();
            }

            // index advances for every entry, so it stays the slot number for that entry's
            // position.
            index++;
        }
    }

    public void Release(int backgroundIdToRelease, System.Action<Background> action)
    {
        foreach (BackgroundScrollViewItem backgroundScrollViewItem in this.backgroundScrollViewItems)
        {
            // Only the first slot with a matching id is released, because the loop stops there.
            if (backgroundScrollViewItem.Background != null &&
                backgroundScrollViewItem.Background.Id == backgroundIdToRelease)
            {
                backgroundScrollViewItem.Release(action);
                break;
            }
        }
    }

    public void SetNowSetting(int backgroundIdSelected, Background.TimeType timeTypeSelected)
    {
        foreach (BackgroundScrollViewItem backgroundScrollViewItem in this.backgroundScrollViewItems)
        {
            if (backgroundScrollViewItem.Background != null)
            {
                // Each slot gets the selected id and time type and decides its own state from
                // them.
                backgroundScrollViewItem.SetNowSetting(backgroundIdSelected, timeTypeSelected);
            }
        }
    }

    public void SetVisible(bool state)
    {
        foreach (BackgroundScrollViewItem backgroundScrollViewItem in this.backgroundScrollViewItems)
        {
            if (backgroundScrollViewItem.Background != null)
            {
                // Slots with no background assigned are left as they are.
                backgroundScrollViewItem.SetVisible(state);
            }
        }
    }
}
