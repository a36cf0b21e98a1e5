/*
 * Maps each AssetName value to its code string in PreloadAssetCodes through a dictionary built on
 * first lookup. GetAssetCode builds the map while it is still null and then indexes it, so an
 * AssetName with no Add line in CreateAssetCodeMap throws KeyNotFoundException.
 */
using System.Collections.Generic;

public static class PreloadAssetCodeMap
{
  public class AssetCodeString
  {
  }

  public enum AssetName
  {
    LiveBackstage,
    Live,
    Main,

    StoryBatabata,
    StoryHope,
    StoryKincho,
    StoryNodoka,
    StoryOrdinary,
    StorySad,

    Success,

    Live2DMainmotions,
  }


  private static Dictionary<AssetName, string> assetCodeMap;

  /// <summary>
  /// Each call replaces the whole map with a fresh one; Add throws ArgumentException if the same
  /// key is added twice in one build.
  /// </summary>
  public static void CreateAssetCodeMap()
  {
    assetCodeMap = new Dictionary<AssetName, string>();

    assetCodeMap.Add(AssetName.LiveBackstage, PreloadAssetCodes.BGMLiveBackstage);
    assetCodeMap.Add(AssetName.Live, PreloadAssetCodes.BGMLive);
    assetCodeMap.Add(AssetName.Main, PreloadAssetCodes.BGMMain);
    assetCodeMap.Add(AssetName.StoryBatabata, PreloadAssetCodes.BGMStoryBatabata);
    assetCodeMap.Add(AssetName.StoryHope, PreloadAssetCodes.BGMStoryHope);
    assetCodeMap.Add(AssetName.StoryKincho, PreloadAssetCodes.BGMStoryKincho);
    assetCodeMap.Add(AssetName.StoryNodoka, PreloadAssetCodes.BGMStoryNodoka);
    assetCodeMap.Add(AssetName.StoryOrdinary, PreloadAssetCodes.BGMStoryOrdinary);
    assetCodeMap.Add(AssetName.StorySad, PreloadAssetCodes.BGMStorySad);
    assetCodeMap.Add(AssetName.Success, PreloadAssetCodes.BGMSuccess);

    assetCodeMap.Add(AssetName.Live2DMainmotions, PreloadAssetCodes.Live2DMainmotions);
  }

  public static string GetAssetCode(AssetName name)
  {
    if (assetCodeMap == null) CreateAssetCodeMap();

    return assetCodeMap[name];
  }
}
