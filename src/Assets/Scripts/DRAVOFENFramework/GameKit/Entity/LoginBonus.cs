/*
 * Login bonus entity that adds to LoginBonusBase a bonus type, an animation asset code, and two
 * texture asset codes looked up by fixed keys in the inherited AssetCodeMap. The AfterInitialize
 * override fills the type and animation code from the same dictionary.
 */
using System.Collections;
using GameKit;

public class LoginBonus : LoginBonusBase
{
    #region Inner classes
    public enum LoginBonusType
    {
        Normal = 1,
        Anniversary = 2,
        Story = 3
    }

    class ValueKey
    {
        public static readonly string TypeId = "type_id";
        public static readonly string AnimationAssetCode = "animation_asset_code";
    }

    class AssetCodeKey
    {
        public static readonly string BonusBackground = "bonus_background";
        public static readonly string BonusTitle = "bonus_title";
    }
    #endregion

    #region Property
    public LoginBonusType LoginBonusTypeValue { get; set; }
    public string BonusBackgroundTextureAssetCode { get { return this.AssetCodeMap.AssetCode(AssetCodeKey.BonusBackground); } }
    public string BonusTitleTextureAssetCode { get { return this.AssetCodeMap.AssetCode(AssetCodeKey.BonusTitle); } }
    public string AnimationAssetCode { get; private set; }
    #endregion

    #region Override

    #region Implement IEntity
    protected override void AfterInitialize(IDictionary dictionary)
    {
        // The int is cast without a range check, so a type_id such as 4 yields an unnamed
        // LoginBonusType value.
        LoginBonusTypeValue = (LoginBonusType)dictionary.Value<int>(ValueKey.TypeId);
        AnimationAssetCode = dictionary.Value<string>(ValueKey.AnimationAssetCode);
    }
    #endregion
    #endregion
}
