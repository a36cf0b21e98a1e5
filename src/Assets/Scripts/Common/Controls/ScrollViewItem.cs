/*
 * Base component for scroll view items. It exposes the width of its own UIWidget and a string key.
 * It can also hide its contents by disabling child widgets while the item itself stays in place,
 * and it remembers which widgets it hid so that showing again restores exactly those.
 */
using UnityEngine;

/// <summary>
/// スクロールビューの項目
/// </summary>
public class ScrollViewItem : MonoBehaviour
{
    /// <summary>
    /// 項目の幅 (項目のウィジェットの幅)
    /// </summary>
    public float ItemWidth
    {
        get
        {
            var widget = GetComponent<UIWidget>();
            // An item without a UIWidget reports width 0.
            return (widget != null) ? widget.width : 0f;
        }
    }

    /// <summary>
    /// 項目を見分けるキー
    /// </summary>
    public string ItemStringKey { get; set; }

    /// <summary>
    /// 中身 (子の GameObject のウィジェット) の表示を切り替える
    /// 項目自体は残すのでスクロールの位置は変わらない
    /// 子の表示・非表示 (SetActive) は項目の中身の状態なので触らず、隠したウィジェットだけを戻す
    /// </summary>
    public virtual void SetContentsVisible(bool isVisible)
    {
        if (isVisible)
        {
            // Widgets destroyed while hidden are skipped.
            hiddenWidgets.ForEach(_widget => { if (_widget != null) _widget.enabled = true; });
            hiddenWidgets.Clear();
            return;
        }
        foreach (Transform child in transform)
        {
            foreach (var widget in child.GetComponentsInChildren<UIWidget>(true))
            {
                // Only widgets that are enabled right now are disabled and recorded. Widgets
                // disabled for other reasons stay disabled when the contents are shown again, and
                // a repeated hide adds nothing.
                if (widget.enabled)
                {
                    widget.enabled = false;
                    hiddenWidgets.Add(widget);
                }
            }
        }
    }

    private readonly System.Collections.Generic.List<UIWidget> hiddenWidgets = new System.Collections.Generic.List<UIWidget>();
}
