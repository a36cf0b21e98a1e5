/*
 * Fills a dialog that reports a received item: the content view model renders the item, and title
 * and body come from the caller. Card content hides the image frame and shows the card's title and
 * name, with a count when there is more than one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContentReceivedDialogView : TweenView
{
    [SerializeField]
    UILabel title;

    [SerializeField]
    UILabel body;

    [SerializeField]
    ContentViewModel contentViewModel;

    [SerializeField]
    private GameObject contentFrame;

    [SerializeField]
    private UILabel contentName;

    [SerializeField]
    private UILabel cardTitle;

    [SerializeField]
    private UILabel cardNameAndCount;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/MyPage/ContentReceivedDialogView");
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize(Dictionary<string, Asset> assetDictionary, Content content, string title, string body)
    {
        // Resets to the default layout first, with the frame shown and card labels blank, so only
        // the card case has to change anything.
        GameKit.UIUtil.TrySetActive(contentFrame, true);
        GameKit.UIUtil.TrySetText(contentName, string.Empty);
        GameKit.UIUtil.TrySetText(cardTitle, string.Empty);
        GameKit.UIUtil.TrySetText(cardNameAndCount, string.Empty);

        // modelに情報を設定
        // contentViewModelにcontentを更新する
        contentViewModel.BindEntityToView(assetDictionary, content);

        // Only card content changes the layout; every other type keeps the frame and the empty
        // labels.
        switch (content.ContentType)
        {
            case Content.Type.Card:
                // カードの際は画像のフレームを削除をしちゃう
                GameKit.UIUtil.TrySetActive(contentFrame, false);
                GameKit.UIUtil.TrySetText(contentName, string.Empty);
                if (content.Card != null)
                {
                    GameKit.UIUtil.TrySetText(cardTitle, string.Format("[{0}]", content.Card.Title));
                    // The count suffix appears only for two or more; with ContentsCount 3 the name
                    // is followed by the ContentsCount format filled with 3, and with 1 the name
                    // stands alone.
                    if (2 <= content.ContentsCount)
                    {
                        GameKit.UIUtil.TrySetText(cardNameAndCount, content.Card.Name + string.Format(AppLocalization.Dictionary.ContentsCount, content.ContentsCount));
                    }
                    else
                    {
                        GameKit.UIUtil.TrySetText(cardNameAndCount, content.Card.Name);
                    }
                }
                break;
            default:
                break;
        }
        // The parameters shadow the label fields, hence the explicit this.
        GameKit.UIUtil.TrySetText(this.title, title);
        GameKit.UIUtil.TrySetText(this.body, body);
    }
}
