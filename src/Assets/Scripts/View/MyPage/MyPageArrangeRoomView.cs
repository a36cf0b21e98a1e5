/*
 * Shows a change-room button with a caller-supplied label and forwards its click to the callback
 * given in Initialize.
 */
using System;
using UnityEngine;

public class MyPageArrangeRoomView : PlainView
{
    #region SerializeField
    [SerializeField]
    UILabel changeRoomButtonLabel;
    #endregion

    Action onClickChangeRoom;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/MyPage/MyPageArrangeRoomView");
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize(string buttonTitle, Action onClickChangeRoom)
    {
        GameKit.UIUtil.TrySetText(changeRoomButtonLabel, buttonTitle);
        this.onClickChangeRoom = onClickChangeRoom;
    }

    public void OnClickChangeRoom()
    {
        // The null check makes a click before Initialize do nothing.
        if (onClickChangeRoom != null) onClickChangeRoom();
    }
}
