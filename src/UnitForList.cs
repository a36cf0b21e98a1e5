/*
 * Light unit record for lists. Initialize reads its id, name and asset-code map, and the logo
 * texture codes are looked up in that map with Unit.AssetCodeKey keys.
 */
using GameKit;

/// <summary>
/// ユニット一覧用モデル定義
/// </summary>
public class UnitForList : IEntity
{
  /// <summary>
  /// ユニットID
  /// </summary>
  public int Id { get; set; }

  /// <summary>
  /// ユニット名
  /// </summary>
  public string Name { get; set; }

  /// <summary>
  /// アセットコードマップ
  /// </summary>
  public AssetCodeMap AssetCodeMap { get; set; }

  /// <summary>
  /// キャラクターの上半身画像のテクスチャアセットコード
  /// </summary>
  public string UnitLogoTextureAssetCode
  {
    // These getters require a non-null AssetCodeMap, whereas Unit's equivalents return null when
    // the map is missing.
    get { return AssetCodeMap.AssetCode(Unit.AssetCodeKey.UnitLogo); }
  }

  /// <summary>
  /// キャラクターの詳細画像のテクスチャアセットコード
  /// </summary>
  public string UnitLogoDetailTextureAssetCode
  {
    get { return AssetCodeMap.AssetCode(Unit.AssetCodeKey.UnitLogoDetail); }
  }

  private class ValueKey
  {
    public static readonly string Id = "id";
    public static readonly string Name = "name";
    public static readonly string AssetCodeMap = "asset_code_map";
  }

  /// <summary>
  /// ４：ユニットミニエンティティの初期化
  /// </summary>
  /// <param name="dictionary">ユニットミニエンティティ化前情報</param>
  public void Initialize(System.Collections.IDictionary dictionary)
  {
    Id = dictionary.Value<int>(ValueKey.Id);
    Name = dictionary.Value<string>(ValueKey.Name);
    AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
  }
}
