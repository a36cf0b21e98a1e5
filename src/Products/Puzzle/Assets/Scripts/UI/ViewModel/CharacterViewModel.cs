/*
 * Extends the character binding with a year-type tag sprite, a notice badge, six textures,
 * formatted profile text and localized placeholders. After the base class binds the entity, height
 * and weight show an em hyphen when zero, both in the formatted labels and in the inherited Height
 * and Weight labels. LoadLazyAssets sets four of the six textures through the lazy path and leaves
 * the two profile textures to the normal bind.
 */
using static AppLocalization;
using GameKit;
using UnityEngine;

public class CharacterViewModel : CharacterViewModelBase
{
    [SerializeField]
    private UILabel ability;

    [SerializeField]
    private UILabel favorite;

    [SerializeField]
    private UILabel hate;

    [SerializeField]
    private UISprite YearTypeSprite;

    [SerializeField]
    private UITexture CharacterListTexture;

    [SerializeField]
    private UITexture CharacterFullTexture;

    [SerializeField]
    private UITexture CharacterProfileFullTexture;

    [SerializeField]
    private UITexture CharacterProfileUnitTexture;

    [SerializeField]
    private UITexture CharacterIconTexture;

    [SerializeField]
    private UITexture CharacterUnitIconTexture;

    [SerializeField]
    private UILabel CvWithFormat;

    [SerializeField]
    private UILabel schoolAndYearAndClass;

    [SerializeField]
    private UILabel HeightWithFormat;

    [SerializeField]
    private UILabel WeightWithFormat;

    [SerializeField]
    private IconBadge iconBadge;

    protected override void AfterBindEntityToView()
    {
        if (YearTypeSprite != null)
        {
            YearTypeSprite.SetSprite(YearTypeSpriteName(entity.YearTypeValue, entity.ClassTypeName));
        }
        if (iconBadge != null)
        {
            // A positive notice count is shown as its number, so 3 becomes "3"; zero or less
            // clears the badge text.
            iconBadge.Text = entity.NoticeCount > 0 ? entity.NoticeCount.ToString() : string.Empty;
        }
        CharacterListTexture.TrySetTexture(assetDictionary, entity.CharacterListTextureAssetCode);
        CharacterFullTexture.TrySetTexture(assetDictionary, entity.CharacterFullTextureAssetCode);
        CharacterProfileFullTexture.TrySetTexture(assetDictionary, entity.CharacterProfileFullTextureAssetCode);
        CharacterProfileUnitTexture.TrySetTexture(assetDictionary, entity.CharacterProfileUnitTextureAssetCode);
        CharacterIconTexture.TrySetTexture(assetDictionary, entity.CharacterIconTextureAssetCode);
        CharacterUnitIconTexture.TrySetTexture(assetDictionary, entity.CharacterUnitIconTextureAssetCode);

        // entity.Cv is inserted into the localized profile format.
        CvWithFormat.TrySetText(string.Format(Dictionary.CharacterProfileCVFormat, entity.Cv));
        // Height and weight go through the local helper so that a zero value shows an em hyphen
        // instead of a formatted 0.
        TrySetText(HeightWithFormat, Dictionary.HeightFormat, entity.Height);
        TrySetText(WeightWithFormat, Dictionary.WeightFormat, entity.Weight);
        schoolAndYearAndClass.TrySetText(entity.SchoolAndYearAndClass);
        ability.TrySetText(entity.Ability);
        favorite.TrySetText(entity.Favorite);
        hate.TrySetText(entity.Hate);

        // Height and Weight are inherited labels; a zero value overwrites them here with an em
        // hyphen.
        if (entity.Height == 0)
        {
            Height.TrySetText(Dictionary.EmHyphen);
        }
        if (entity.Weight == 0)
        {
            Weight.TrySetText(Dictionary.EmHyphen);
        }
    }

    /// <summary>
    /// 遅延アセット読み込み
    /// </summary>
    public void LoadLazyAssets()
    {
        CharacterListTexture.TrySetTextureLazy(assetDictionary, entity.CharacterListTextureAssetCode);
        CharacterFullTexture.TrySetTextureLazy(assetDictionary, entity.CharacterFullTextureAssetCode);
        CharacterIconTexture.TrySetTextureLazy(assetDictionary, entity.CharacterIconTextureAssetCode);
        CharacterUnitIconTexture.TrySetTextureLazy(assetDictionary, entity.CharacterUnitIconTextureAssetCode);
    }

    public void UnloadLazyAssets()
    {
    }

    /// <summary>
    /// Chooses the tag sprite from the year type: first, second and third years map to red, blue
    /// and green, teachers to purple and Other to navy. For the two other-school types the first
    /// character of the class name is parsed: 3 gives gold, 2 gives silver, and any other digit or
    /// a non-digit leaves the name empty, as does an unlisted year type.
    /// </summary>
    private string YearTypeSpriteName(Character.YearType yearType, string classTypeName)
    {
        var ret = string.Empty;
        switch (yearType)
        {
            case Character.YearType.First:
                ret = "9s_tags_red";
                break;

            case Character.YearType.Second:
                ret = "9s_tags_blue";
                break;

            case Character.YearType.Third:
                ret = "9s_tags_green";
                break;

            case Character.YearType.OtherSchool1:
            case Character.YearType.OtherSchool2:
                int num;
                if (int.TryParse(classTypeName.Substring(0, 1), out num))
                {
                    switch (num)
                    {
                        case 3:
                            ret = "9s_tags_gold";
                            break;
                        case 2:
                            ret = "9s_tags_silver";
                            break;
                    }
                }
                break;

            case Character.YearType.Teacher:
                ret = "9s_tags_purple";
                break;

            case Character.YearType.Other:
                ret = "9s_tags_navy";
                break;

            default:
                break;
        }
        return ret;
    }

    /// <summary>
    /// value の値が0の場合は emハイフンを表示
    /// </summary>
    void TrySetText(UILabel label, string format, int value)
    {
        // Zero shows an em hyphen; otherwise the format receives the value, so 158 with a format
        // such as {0}cm gives 158cm.
        if (value == 0)
        {
            label.TrySetText(Dictionary.EmHyphen);
        }
        else
        {
            label.TrySetText(string.Format(format, value));
        }
    }
}
