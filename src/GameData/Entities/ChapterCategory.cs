/*
 * Adds a typed story type and the header texture asset code to the base chapter category record.
 */
using GameKit;

public class ChapterCategory : ChapterCategoryBase
{
    private class AssetCodeKey
    {
        public static readonly string Header = "header";
    }

    public Story.StoryType StoryType { get { return (Story.StoryType)StoryTypeId; } }

    public string HeaderTextureAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.Header);
        }
    }
}
