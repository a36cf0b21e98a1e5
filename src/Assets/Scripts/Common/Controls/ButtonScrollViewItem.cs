using System;

/// <summary>
/// タップできるスクロールビューの項目
/// </summary>
public class ButtonScrollViewItem : ScrollViewItem
{
    public Action<ScrollViewItem> onClick;

    /// <summary>
    /// NGUI のクリック (またはボタンの通知) で onClick を呼ぶ
    /// </summary>
    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }
}
