/*
 * Presents a choice list for gacha history. Initialize sets the title and stores the choices and
 * callback. Once the show tween ends, each dictionary entry becomes a button row, in the
 * dictionary's enumeration order, whose text is the entry value. Clicking a row passes that
 * entry's key, not the row position, to onSelect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガチャ履歴選択
/// </summary>
public class GachaHistorySelectOneView : SelectOneView
{
    private Dictionary<int, string> choicesMap;
    private Action<int> onSelect;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Gacha/GachaHistorySelectOneView");
        }
    }

    public void Initialize(string title, Dictionary<int, string> choicesMap, Action<int> onSelect)
    {
        this.title.SetText(title);
        this.choicesMap = choicesMap;
        this.onSelect = onSelect;
        OnFinishShowTween = SetUpScrollView;
    }

    public void SetUpScrollView()
    {
        var items = new List<ScrollViewItem>();
        foreach (var kv in this.choicesMap)
        {
            items.Add(CreateScrollViewItem(kv.Key, kv.Value));
        }
        scrollView.Initialize(items, 0);
    }

    private ScrollViewItem CreateScrollViewItem(int index, string choice)
    {
        var prefab = scrollView.ScrollViewItemPrefab;
        var viewObject = GameKit.GameObjectUtil.CreateGameObject(prefab, gameObject);
        var textViewModel = ComponentUtil.GetComponent<TextViewModel>(viewObject);
        textViewModel.Text = choice;
        var item = viewObject.GetComponent<ButtonScrollViewItem>();
        // index is a parameter of this method, so each lambda captures its own key. The clicked
        // item argument is ignored.
        item.onClick = _item =>
        {
            var hogeIndex = index;
            this.onSelect(hogeIndex);
        };
        return item;
    }
}
