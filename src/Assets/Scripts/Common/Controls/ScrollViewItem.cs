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
            return (widget != null) ? widget.width : 0f;
        }
    }

    /// <summary>
    /// 項目を見分けるキー
    /// </summary>
    public string ItemStringKey { get; set; }

    /// <summary>
    /// 中身 (子の GameObject) の表示を切り替える
    /// 項目自体は残すのでスクロールの位置は変わらない
    /// </summary>
    public virtual void SetContentsVisible(bool isVisible)
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf != isVisible)
            {
                child.gameObject.SetActive(isVisible);
            }
        }
    }
}
