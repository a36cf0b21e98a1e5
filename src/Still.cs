/*
 * Extends a still-image entity with asset-code lookups for its thumbnail, full-size and background
 * images. After initialization, it replaces the user-name placeholder in Message with the name the
 * user registered in the story, when that name is not null.
 */
using System;
using System.Collections.Generic;
using GameKit;

public class Still : StillBase
{
  protected override void AfterInitialize(System.Collections.IDictionary dictionary)
  {
    // Runs the base step first; the replacement below then works on whatever Message holds after
    // it.
    base.AfterInitialize(dictionary);

    // ストーリーでユーザー名を登録した場合は名前を差し替える
    if (Service<UserService>.SharedInstance.User.StoryName != null)
    {
      Message = Message.Replace(UserStorySetting.UserNamePlaceHolder, Service<UserService>.SharedInstance.User.StoryName);
    }
  }

  public class AssetCodeKey
  {
    public static readonly string Thumbnail = "thumbnail";
    public static readonly string FullSize = "full_size";
    public static readonly string Background = "background";
  }

  public string ThumbnailAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Thumbnail); } }
  public string FullSizeAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.FullSize); } }
  public string BackgroundAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Background); } }
  /// <summary>
  /// True only for that one exact asset code; any other background code, including null, is not the
  /// default.
  /// </summary>
  public bool IsDefaultBackground { get { return BackgroundAssetCode == "still_belt_blank"; } }
  /// <summary>
  /// A null or empty code means no background, while the default blank code still counts as having
  /// one.
  /// </summary>
  public bool HasBackground { get { return !String.IsNullOrEmpty(BackgroundAssetCode); } }
}
