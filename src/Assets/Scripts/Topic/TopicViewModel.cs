/*
 * Renders a topic row: the title with its sequence number, the post count, and the latest poster's
 * name and text, with fallbacks when these are null. It also shows the elapsed time since the
 * latest post and an icon. The icon comes from the character for character topics, or from the
 * topic title's own asset when the dictionary holds it. Otherwise it falls back to one of the
 * numbered general icons loaded from Resources.
 */
using GameKit;
using UnityEngine;

public class TopicViewModel : TopicViewModelBase
{
    [SerializeField]
    private UILabel title;

    [SerializeField]
    private UILabel latestUserName;

    [SerializeField]
    private UILabel latestPostText;

    [SerializeField]
    private UILabel latestPostTime;

	[SerializeField]
	private UITexture icon;

    private static readonly string generalIconTexturePath = "Textures/Topic/img_talk";
    /// <summary>
    /// General icon files are numbered 1 to this count and are picked by the topic title Id.
    /// </summary>
    private static readonly int generalIconTexturesCount = 12;

    protected override void AfterBindEntityToView()
    {
        this.title.TrySetText(entity.TitleWithSeqNum);

        this.PostsCount.TrySetText(string.Format(AppLocalization.Dictionary.TopicCountFormat, entity.PostsCount));

        this.SetLatestUserName();
        this.SetLatestPostText();
        this.SetLatestPostTime();
        this.SetIcon();
    }

    private void SetLatestUserName()
    {
        if (this.entity.LatestUserName == null)
        {
            this.latestUserName.text = "---";
        }
        else
        {
            this.latestUserName.text = this.entity.LatestUserName;
        }
    }

    private void SetLatestPostText()
    {
        if (this.entity.LatestPostText == null)
        {
            this.latestPostText.text = AppLocalization.Dictionary.TopicNoPostYetMessage;
        }
        else
        {
            this.latestPostText.text = this.entity.LatestPostText;
        }
    }

    private void SetLatestPostTime()
    {
        // With no latest post time, the time label is hidden and no text is set.
        if (this.entity.LatestPostTime == null)
        {
			this.latestPostTime.TrySetActive(false);
            return;
        }

        string formattedTime = TextUtil.TimeSpanFormatElapsedTime(this.entity.LatestPostTime.Value, Service<TimeService>.SharedInstance.CurrentTime);
        this.latestPostTime.TrySetText(formattedTime);
    }

    private void SetIcon()
    {
        // キャラクタートピックの場合はキャラクターアイコン
        if (this.entity.Type == Topic.TopicType.Character)
        {
			GameKit.UIUtil.TrySetTexture(this.icon, assetDictionary, this.entity.Character.CharacterUnitIconTextureAssetCode);
            return;
        }

        // トピック専用のアセットがあれば、専用アセット
        if (!string.IsNullOrEmpty(this.entity.TopicTitle.IconAssetCode) && this.assetDictionary.ContainsKey(this.entity.TopicTitle.IconAssetCode))
        {
            GameKit.UIUtil.TrySetTexture(this.icon, assetDictionary, this.entity.TopicTitle.IconAssetCode);
        }
        else
        {
            // 汎用アイコン
            string texturePath = generalIconTexturePath + (((entity.TopicTitle.Id) % generalIconTexturesCount) + 1).ToString();
			GameKit.UIUtil.TrySetTexture(this.icon, Resources.Load(texturePath) as Texture2D);
        }
    }
}
