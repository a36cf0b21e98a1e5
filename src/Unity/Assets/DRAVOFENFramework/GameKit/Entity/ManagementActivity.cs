/*
 * Management activity entity that adds to ManagementActivityBase a motion name read in
 * AfterInitialize, normal and fever status texts from TextMap, and a background texture code from
 * AssetCodeMap.
 */
using System.Collections;
using GameKit;

public class ManagementActivity : ManagementActivityBase
{
    #region Inner classes
    /// <summary>
    /// Public, like AssetCodeKey, so other code can use these key names; TextMapKey stays private.
    /// </summary>
    public class ValueKey
    {
        public static readonly string SsMotionName = "ss_motion_name";
    }

    private class TextMapKey
    {
        public static readonly string NormalStatus = "normal_status";
        public static readonly string FeverStatus = "fever_status";
    }

    public class AssetCodeKey
    {
        public static readonly string Background = "background";
    }
    #endregion

    #region Override
    #region IEntity
    protected override void AfterInitialize(IDictionary dictionary)
    {
        SsMotionName = dictionary.Value<string>(ValueKey.SsMotionName);
    }
    #endregion
    #endregion

    #region Property
    /// <summary>
    /// Set only by AfterInitialize, from ss_motion_name.
    /// </summary>
    public string SsMotionName { get; private set; }
    #endregion

    #region Convenience Property
    public string NormalStatus { get { return this.TextMap.Get<string>(TextMapKey.NormalStatus); } }
    public string FeverStatus { get { return this.TextMap.Get<string>(TextMapKey.FeverStatus); } }
    public string BackgroundTextureAssetCode { get { return this.AssetCodeMap.AssetCode(AssetCodeKey.Background); } }
    #endregion
}
