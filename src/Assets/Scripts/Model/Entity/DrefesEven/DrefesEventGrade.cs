/*
 * Describes one Drefes event grade: its id, name, condition text, order number, animation names
 * and asset code map, all copied in Initialize. It implements IEntity directly, with no base class
 * and no AfterInitialize hook. Its four asset code getters resolve through the map that Initialize
 * reads last.
 */
using System.Collections;
using GameKit;

public partial class DrefesEventGrade : IEntity
{
    /// <summary>
    /// Public, so other code can query AssetCodeMap with the same key strings.
    /// </summary>
    public class AssetCodeKey
    {
        public static readonly string Background = "background";
        public static readonly string LogoLarge = "logo_large";
        public static readonly string LogoSmall = "logo_small";
        public static readonly string Button = "button";
    }

    /// <summary>
    /// Protected, so subclasses can read the payload with the same key strings.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string Name = "name";
        public static readonly string Condition = "condition";
        public static readonly string OrderNum = "order_num";
        public static readonly string TitleAnimationName = "title_animation_name";
        public static readonly string BackgroundAnimationName = "background_animation_name";
        public static readonly string BackgroundSelectAnimationName = "background_select_animation_name";
        public static readonly string AssetCodeMap = "asset_code_map";
    }

    /// <summary>
    /// Each getter dereferences AssetCodeMap, so calling one before Initialize, or after Initialize
    /// leaves it null, throws NullReferenceException.
    /// </summary>
    public string BackgroundAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Background); } }
    public string LogoLargeAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.LogoLarge); } }
    public string LogoSmallAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.LogoSmall); } }
    public string ButtonAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Button); } }

    public int Id { get; set; }

    public string Name { get; set; }

    public string Condition { get; set; }

    public int OrderNum { get; set; }

    public string TitleAnimationName { get; set; }

    public string BackgroundAnimationName { get; set; }

    public string BackgroundSelectAnimationName { get; set; }

    public AssetCodeMap AssetCodeMap { get; set; }

    public void Initialize(IDictionary dictionary)
    {
        Id = dictionary.Value<int>(ValueKey.Id);
        Name = dictionary.Value<string>(ValueKey.Name);
        Condition = dictionary.Value<string>(ValueKey.Condition);
        OrderNum = dictionary.Value<int>(ValueKey.OrderNum);
        TitleAnimationName = dictionary.Value<string>(ValueKey.TitleAnimationName);
        BackgroundAnimationName = dictionary.Value<string>(ValueKey.BackgroundAnimationName);
        BackgroundSelectAnimationName = dictionary.Value<string>(ValueKey.BackgroundSelectAnimationName);
        // Read last; the four asset code getters above depend on it.
        AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
    }
}
