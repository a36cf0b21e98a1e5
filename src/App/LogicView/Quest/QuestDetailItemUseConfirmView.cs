/*
 * Confirmation dialog showing the items about to be used, centered in one row. It can replace the
 * title and the message. OkClicked tells the caller whether the player confirmed.
 */
using System.Collections.Generic;

using GameKit;

using UnityEngine;

public class QuestDetailItemUseConfirmView : TweenView
{
    private static readonly float itemPositionDiffX = 150;

    [SerializeField]
    private GameObject itemBase;

    [SerializeField]
    private ItemViewModel itemPrefab;

    [SerializeField]
    private UILabel title;

    [SerializeField]
    private UILabel confirmMessage;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/QuestDetail/QuestDetailItemUseConfirmView"); }
    }

    public bool OkClicked { get; private set; }

    public void Initialize(List<UserItem> userItems, string title = null, string confirmMessage = null)
    {
        // Any close other than through OnClickOk leaves this false.
        OkClicked = false;

        for (int i = 0; i < userItems.Count; i++)
        {
            ItemViewModel item = GameKit.GameObjectUtil.CreateGameObject(itemPrefab.gameObject, itemBase.gameObject).GetComponent<ItemViewModel>();
            // Centers the row on x = 0. With three items, (i - 1) * 150 gives -150, 0 and 150.
            // With two items, the positions are -75 and 75.
            item.transform.localPosition = new Vector3(itemPositionDiffX * (i - (userItems.Count - 1) / 2f), 0, 0);
            item.BindEntityToView(userItems[i].Item);
        }

        if (title != null)
        {
            UIUtil.TrySetText(this.title, title);
        }

        if (confirmMessage != null)
        {
            UIUtil.TrySetText(this.confirmMessage, confirmMessage);
        }
    }

    public void OnClickOk()
    {
        OkClicked = true;
        // The flag is set before Close, so close handlers already see true.
        Close();
    }
}
