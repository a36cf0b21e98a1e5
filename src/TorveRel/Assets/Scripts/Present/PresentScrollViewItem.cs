/*
 * Connects a list item's receive button to a callback that receives this item. Nothing is
 * connected when the button reference is missing, and clicks do nothing when the callback is null.
 */
using System;
using UnityEngine;

public class PresentScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private NavigationButton receiveButton;

    public void Initialize(Action<PresentScrollViewItem> onClickReceiveButton)
    {
        // ボタンがnullの場合はコールバックを設定しない
        if (receiveButton != null)
        {
            receiveButton.OnSelected = () =>
            {
                if (onClickReceiveButton != null)
                {
                    onClickReceiveButton(this);
                }
            };
        }
    }
}
