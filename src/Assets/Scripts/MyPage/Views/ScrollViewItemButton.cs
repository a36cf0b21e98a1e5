/*
 * Button inside a scroll view item that reports that item to onClick when tapped.
 */
using System;
using UnityEngine;

/// <summary>
/// スクロールビューの項目の中に置くボタン
/// タップで onClick に自分の属する項目 (ScrollViewItem) を渡す
/// </summary>
public class ScrollViewItemButton : MonoBehaviour
{
    public Action<ScrollViewItem> onClick;

    [SerializeField]
    private ScrollViewItem scrollViewItem;

    /// <summary>
    /// このボタンの属する項目 (指定が無ければ親をたどって探す)
    /// </summary>
    public ScrollViewItem ScrollViewItem
    {
        get
        {
            if (scrollViewItem == null)
            {
                // The item is looked up among the parents only while none is assigned, then cached
                // in the serialized field.
                scrollViewItem = GetComponentInParent<ScrollViewItem>();
            }
            return scrollViewItem;
        }
        set { scrollViewItem = value; }
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(ScrollViewItem);
        }
    }
}
