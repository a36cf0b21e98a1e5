/*
 * Extends the chapter binding with a story type label, a zero-suppressed start date and three
 * textures taken from the base class's asset dictionary. LoadLazyTexture sets the same three
 * textures through the lazy path, and SetNew switches the unread mark from the player's chapter
 * record.
 */
using GameKit;
using UnityEngine;

public class ChapterViewModel : ChapterViewModelBase
{
    [SerializeField]
    private StoryTypeLabelView StoryType;

    [SerializeField]
    private GameObject UnreadMark;

    [SerializeField]
    private UILabel beganDateAt;

    [SerializeField]
    private UITexture bannerTexture;

    [SerializeField]
    private UITexture backgroundTexture;

    [SerializeField]
    private UITexture logoTexture;

    protected override void AfterBindEntityToView()
    {
        // The story type view is optional and is skipped when not assigned.
        if (StoryType != null)
        {
            StoryType.SetStoryType(entity.StoryType);
        }
        beganDateAt.TrySetText(TextUtil.DateTimeFormatYYYYMMddZeroSuppress(entity.BeganAt));
        bannerTexture.TrySetTexture(assetDictionary, entity.BannerTextureAssetCode);
        backgroundTexture.TrySetTexture(assetDictionary, entity.BackgroundTextureAssetCode);
        logoTexture.TrySetTexture(assetDictionary, entity.LogoTextureAssetCode);
    }

    public void LoadLazyTexture()
    {
        bannerTexture.TrySetTextureLazy(assetDictionary, entity.BannerTextureAssetCode);
        backgroundTexture.TrySetTextureLazy(assetDictionary, entity.BackgroundTextureAssetCode);
        logoTexture.TrySetTextureLazy(assetDictionary, entity.LogoTextureAssetCode);
    }

    public void SetNew(UserChapter userChapter)
    {
        // The unread mark is shown only for an existing chapter record that is not yet read; a
        // null record hides it.
        var isNew = false;
        if (userChapter != null && !userChapter.Readed)
        {
            isNew = true;
        }

        UnreadMark.TrySetActive(isNew);
    }
}
