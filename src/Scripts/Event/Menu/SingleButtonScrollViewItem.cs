/*
 * Holds a list item's button and label references, assigned in the inspector.
 */
using UnityEngine;

/// <summary>
/// ボタンとラベルを一つずつ持つスクロールビューの項目
/// </summary>
public class SingleButtonScrollViewItem : ScrollViewItem
{
    public ScrollViewItemButton ItemButton;

    public UILabel ItemLabel;
}
