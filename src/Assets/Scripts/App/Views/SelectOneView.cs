/*
 * A dialog that lists string choices as tappable items in a scroll view. Initialize sets the
 * title, stores onSelect and builds one item per choice from the scroll view's item prefab.
 * Tapping an item passes that item's string to onSelect. The view stays open until the caller or
 * OnClickClose closes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 選択肢から一つを選ぶダイアログ
/// 選ばれた選択肢を onSelect に渡す (閉じるのは呼び出し側)
/// </summary>
public class SelectOneView : TweenView
{
    [SerializeField]
    protected UILabel title;

    [SerializeField]
    protected GKUIScrollView scrollView;

    private Action<string> onSelect;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Common/SelectOneView"); }
    }

    public void Initialize(string title, List<string> choices, Action<string> onSelect)
    {
        GameKit.UIUtil.TrySetText(this.title, title);
        this.onSelect = onSelect;

        var items = new List<ScrollViewItem>();
        // A null list produces an empty scroll view instead of an exception.
        foreach (var choice in choices ?? new List<string>())
        {
            items.Add(CreateScrollViewItem(choice));
        }
        scrollView.Initialize(items, 0);
    }

    private ScrollViewItem CreateScrollViewItem(string choice)
    {
        var viewObject = GameKit.GameObjectUtil.CreateGameObject(scrollView.ScrollViewItemPrefab, gameObject);
        var textViewModel = ComponentUtil.GetComponent<TextViewModel>(viewObject);
        textViewModel.Text = choice;
        var item = ComponentUtil.GetComponent<ButtonScrollViewItem>(viewObject);
        // The lambda captures choice, so each item reports its own string. The onSelect field is
        // read when the item is tapped, not when the item is built.
        item.onClick = _item =>
        {
            if (onSelect != null)
            {
                onSelect(choice);
            }
        };
        return item;
    }

    public void OnClickClose()
    {
        Close();
    }
}
