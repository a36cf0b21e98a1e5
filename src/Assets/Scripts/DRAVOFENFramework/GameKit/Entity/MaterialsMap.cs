/// <summary>
/// Material map keyed by int, with static helpers that build sprite names by concatenation, e.g.
/// SpriteName("a", 3, Middle) gives "icon_material_a_3_m".
/// </summary>
public class MaterialsMap : IntIntMapEntity {
    #region Enums
    public enum SpriteSizeType {
        Small = 1,
        Middle,
        Large,
    }
    #endregion

    #region Public Methods
    public static string TitleSpriteName(string materialGroupKey) {
        return "img_produce_drop_" + materialGroupKey;
    }

    public static string SpriteName(string materialGroupKey, int materialTypeId, SpriteSizeType type) {
        return "icon_material_" + materialGroupKey + "_" + materialTypeId.ToString() + suffix(type);
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Small and any value outside the enum both give "_s"; Middle (2) gives "_m" and Large (3)
    /// gives "_l".
    /// </summary>
    private static string suffix(SpriteSizeType type) {
        switch (type) {
        case SpriteSizeType.Small:
        default:
            return "_s";
        case SpriteSizeType.Middle:
            return "_m";
        case SpriteSizeType.Large:
            return "_l";
        }
    }
    #endregion
}
