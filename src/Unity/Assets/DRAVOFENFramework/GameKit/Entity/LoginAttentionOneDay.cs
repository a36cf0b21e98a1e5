/*
 * One day's login attention entry: Initialize reads an eye-catch texture code and an animation
 * code as strings, and builds nested Story and Content entities from their own keys.
 */
using System.Collections;
using GameKit;

public class LoginAttentionOneDay : IEntity
{
    #region Property
    public string EyeCatchTextureAssetCode { get; set; }
    public Story Story { get; set; }
    /// <summary>
    /// The bonus is a Content entity read from the bonus key.
    /// </summary>
    public Content Bonus { get; set; }
    public string AnimationAssetCode { get; set; }
    #endregion

    #region Implement IEntity
    public void Initialize(IDictionary dictionary)
    {
        this.EyeCatchTextureAssetCode = dictionary.Value<string>(ValueKey.EyeCatchTextureAssetCode);
        this.Story = dictionary.ConvertToEntity<Story>(ValueKey.Story);
        this.Bonus = dictionary.ConvertToEntity<Content>(ValueKey.Bonus);
        this.AnimationAssetCode = dictionary.Value<string>(ValueKey.AnimationAssetCode);
    }
    #endregion

    #region Inner classes
    /// <summary>
    /// Protected so subclasses can read the same keys; this class has no AfterInitialize hook.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string EyeCatchTextureAssetCode = "eye_catch_texture_asset_code";
        public static readonly string Story = "story";
        public static readonly string Bonus = "bonus";
        public static readonly string AnimationAssetCode = "animation_asset_code";
    }
    #endregion
}
