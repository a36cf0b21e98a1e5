/*
 * Topic title entity that adds its icon asset code, looked up by the icon key.
 */
using GameKit;

/// <summary>
/// 話題タイトルエンティティクラス
/// </summary>
public class TopicTitle : TopicTitleBase
{
  private class AssetCodeKey
  {
    public static readonly string IconAssetCode = "icon";
  }

  /// <summary>
  /// アイコンのアセットコード
  /// </summary>
  public string IconAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.IconAssetCode); } }
}
