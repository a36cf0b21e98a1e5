/*
 * One ranking row. Initialize stores a user's name, rank, point and icon asset code along with the
 * asset dictionary, and at once writes them to the labels and the icon texture.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class RankingScrollViewItem : MonoBehaviour
{
    [SerializeField] private UILabel nameLabel;
    [SerializeField] private UITexture iconTexture;
    [SerializeField] private UILabel rankLabel;
    [SerializeField] private UILabel pointLabel;
    private string name;
    private int rank;
    private int point;
    private string iconAssetCode;
    private Dictionary<string, Asset> assetDictionary;

    #region Initialize

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="name">名前</param>
    /// <param name="rank">順位</param>
    /// <param name="point">ポイント</param>
    /// <param name="iconAssetCode">アイコンのアセットコード</param>
    /// <param name="assetDictionary">辞書</param>
    public void Initialize(string name, int rank, int point, string iconAssetCode, Dictionary<string, Asset> assetDictionary)
    {
        // Calling Initialize again overwrites every stored value and redraws the row.
        this.name = name;
        this.rank = rank;
        this.point = point;
        this.iconAssetCode = iconAssetCode;
        this.assetDictionary = assetDictionary;
        UpdateView();
    }
    #endregion

    #region UpdateView

    /// <summary>
    /// 表示更新
    /// </summary>
    private void UpdateView() {
        UIUtil.TrySetText(nameLabel, name);
        // Rank and point are shown through TextUtil.NumberFormat rather than as raw integers.
        UIUtil.TrySetText(rankLabel, TextUtil.NumberFormat(rank));
        UIUtil.TrySetText(pointLabel, TextUtil.NumberFormat(point));
        // The icon texture is looked up by its asset code in the dictionary passed to Initialize.
        UIUtil.TrySetTexture(iconTexture, assetDictionary, iconAssetCode);
    }
    #endregion

}
