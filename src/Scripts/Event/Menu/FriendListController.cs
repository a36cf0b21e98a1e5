/*
 * Shows the footer and fills a scroll view with six placeholder rows labelled "1" to "6". Each row
 * is built from the scroll view's own item prefab, and its button logs the key of the row tapped.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class FriendListController : AppPrefabController {

    public static string PrefabDirPath {
        get {
            return "Prefabs/Menu";
        }
    }
    
    public static string PrefabName {
        get {
            return "FriendListController";
        }
    }


    [SerializeField]
    private GKUIScrollView mScrollView;

    public override void onAppear() {
        FooterView footer = GKUILayerUI.Create<FooterView>(this.gameObject, FooterView.Prefab, 30);
        footer.Show();

        setUpScrollView();
    }

    private void setUpScrollView() {
        List<string> items = new List<string>();
        items.Add("1");
        items.Add("2");
        items.Add("3");
        items.Add("4");
        items.Add("5");
        items.Add("6");

        GameObject prefab = mScrollView.ScrollViewItemPrefab;

        List<ScrollViewItem> sourceScrollItems = new List<ScrollViewItem>();

        foreach (string itemNo in items) {
            // Rows are parented to this controller's object, then handed to the scroll view in
            // order.
            GameObject obj = GameObjectUtil.CreateGameObject(prefab, this.gameObject);
            SingleButtonScrollViewItem scrollViewItem = obj.GetComponent<SingleButtonScrollViewItem>();
            ScrollViewItemButton button = scrollViewItem.ItemButton;
            UILabel label = scrollViewItem.ItemLabel;

            label.text = itemNo;
            scrollViewItem.ItemStringKey = itemNo;
            // The handler reads the key from the tapped item it receives, not from the loop
            // variable, so each button reports its own row.
            button.onClick = delegate(ScrollViewItem _scrollViewItem) {
                string itemNoValue = _scrollViewItem.ItemStringKey;
                LogUtil.DebugLog("tapped button No is : " + itemNoValue);
            };

            sourceScrollItems.Add(scrollViewItem);
        }

        mScrollView.Initialize(sourceScrollItems, 10);
    }
}
