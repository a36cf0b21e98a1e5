/*
 * Fills one row of the all-lives list. The live goes to the live view model and its card to the
 * card view model, and the level label shows either the formatted level or a not-yet-joined text.
 */
using GameKit;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 全ライブリスト表示のライブデータ表示ビュー
/// </summary>
public class LiveAllScrollViewItem : ScrollViewItem
{
    #region Serialize Fields
    /// <summary>
    /// [ビューモデル] ライブ情報表示ビュー
    /// </summary>
    [SerializeField]
    private RaidLiveViewModel liveViewModel;

    /// <summary>
    /// [ビューモデル] カード情報表示ビュー
    /// </summary>
    [SerializeField]
    private CardViewModel cardViewModel;

    /// <summary>
    /// [UIL] 最大Jump
    /// </summary>
    [SerializeField]
    private UILabel maxLevel;
    #endregion Serialize Fields

    #region Public Methods

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="live">ライブ</param>
    /// <param name="maxLevel">JUMP値</param>
    /// <param name="assetMap">アセットMap</param>
    public void Initialize(Live live, int? maxLevel, Dictionary<string, Asset> assetMap)
    {
        this.liveViewModel.SetEntity(live);
        // Both view models get the same asset map, so they look up images from one source.
        this.liveViewModel.AssetDictionary = assetMap;
        this.cardViewModel.AssetDictionary = assetMap;

        this.cardViewModel.Card = live.Card;

        // A null level comes from a live that is missing from the session's level map.
        if (maxLevel.HasValue)
        {
            UIUtil.TrySetText(this.maxLevel, string.Format(AppLocalization.Dictionary.LiveCurrentLevel, TextUtil.NumberFormat(maxLevel.Value)));
        }
        else
        {
            UIUtil.TrySetText(this.maxLevel, AppLocalization.Dictionary.LiveNotYetJoin);
        }
    }

    #endregion Public Methods
}
