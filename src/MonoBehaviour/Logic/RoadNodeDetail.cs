using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain data holder. Unset fields stay null, false or zero.
/// </summary>
public class RoadNodeDetail
{
  public RoadNode node;
  public RoadNodeState state;

  /// <summary>
  /// 抽選して初めて解放される可能性のあるノードか
  /// </summary>
  public bool isNextNode;

  /// <summary>
  /// 必要なアイテムを保持しているか
  /// </summary>
  public bool isCostSufficient;

  /// <summary>
  /// コストを満たしておりかつ、解放できる状態か
  /// </summary>
  public bool available;

  /// <summary>
  /// 内容物の数の詳細
  /// </summary>
  public Dictionary<int, int> roadItemMap;

  /// <summary>
  /// コイン所持数
  /// </summary>
  public int userCoin;

  /// <summary>
  /// カード(内容物)
  /// </summary>
  public UserCard userCard;
}
