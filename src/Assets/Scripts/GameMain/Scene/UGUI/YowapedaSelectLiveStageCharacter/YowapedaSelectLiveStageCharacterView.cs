/*
 * Builds a scrolling list of live stage entries, one for each stage info whose character id
 * matches a character in the given list. Each entry is created under the scroll view from its
 * prefab and initialized with the shared asset dictionary and select action. Its widget is then
 * handed to the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class YowapedaSelectLiveStageCharacterView : TweenView
{
    [SerializeField]
    ListScrollView scrollView;

    Dictionary<string, Asset> assetDictionary;
    Action<YowapedaLiveStageInfo> onSelect;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Yowapeda/YowapedaSelectLiveStageCharacterView");
        } 
    }

    public void Initialize(List<CharacterForList> characters, List<YowapedaLiveStageInfo> infos, Dictionary<string, Asset> assetDictionary, Action<YowapedaLiveStageInfo> onSelect)
    {
        this.assetDictionary = assetDictionary;
        this.onSelect = onSelect;
            
        var items = new List<UIWidget>();
        foreach (var info in infos)
        {
            // Infos without a matching character are skipped, so entries follow the order of infos
            // and unmatched infos produce none.
            var character = characters.Find((_character) =>
            {
                return _character.Id == info.CharacterId;
            });
            if (character == null)
            {
                continue;
            }
            var widget = CreateScrollViewItem(character, info);
            items.Add(widget);
        }

        scrollView.Initialize(items, null);
    }

    private UIWidget CreateScrollViewItem(CharacterForList character, YowapedaLiveStageInfo info)
    {
        // This relies on assetDictionary and onSelect already being set, which Initialize does
        // before the loop.
        var go = GameKit.GameObjectUtil.CreateGameObject(YowapedaLiveStageCharacterScrollViewItem.Prefab, scrollView.gameObject);
        var item = go.GetComponent<YowapedaLiveStageCharacterScrollViewItem>();
        item.Initialize(character, info, assetDictionary, onSelect);
        return go.GetComponent<UIWidget>();
    }
}
