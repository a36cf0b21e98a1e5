/*
 * Header row of a card selection list. It sets its label text and shows or hides its whole
 * GameObject on request.
 */
using UnityEngine;
using GameKit;

public class CardSelectHeaderScrollViewItem : ScrollViewItem {
    [SerializeField]
    private UILabel headerLabel;

    public void Initialize(string headerStr)
    {
        UIUtil.TrySetText(headerLabel, headerStr);
    }

    public void SetVisible(bool isItemVisible)
    {
        UIUtil.TrySetActive(gameObject, isItemVisible);
    }
}
