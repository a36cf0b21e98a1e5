using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ビューを更新するためのデータ
/// </summary>
public class RoadUpdateResult
{
  /// <summary>
  /// 新しく取得した内容物
  /// </summary>
  public UserCard userCard;

  public RoadBoard board;

  /// <summary>
  /// カードの可能性のあるマス
  /// </summary>
  public List<int> candidateNodeIDs;

  public UserRoad userRoad;

  /// <summary>
  /// 新しく解放したノードID
  /// </summary>
  public int? releasedNodeID;

  /// <summary>
  /// Reference fields here stay null unless the producer assigns them.
  /// </summary>
  public Content releasedContent;

  /// <summary>
  /// Null until assigned, so readers cannot assume an empty map.
  /// </summary>
  public Dictionary<string, Asset> assetDictionary;
}
