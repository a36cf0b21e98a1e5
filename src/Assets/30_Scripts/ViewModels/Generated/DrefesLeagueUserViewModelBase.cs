using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class DrefesLeagueUserViewModelBase : MonoBehaviour {

    /// <summary>
    /// Set on every bind, and set to null when the one-argument overload is used. Subclasses that
    /// read it must handle null.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;

    protected DrefesLeagueUser entity;
    public DrefesLeagueUser Entity { get { return entity; } }

    [SerializeField]
    protected UILabel UserId;

    [SerializeField]
    protected UILabel DrefesLeagueId;

    [SerializeField]
    protected UILabel LeagueRank;

    [SerializeField]
    protected UILabel Level;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel CurrentContinuousWinCount;

    [SerializeField]
    protected UILabel BattleRivalUserId;

    [SerializeField]
    protected UILabel WinCount;

    [SerializeField]
    protected UILabel LoseCount;

    [SerializeField]
    protected UILabel UpdatedAt;

    [SerializeField]
    protected UILabel CreatedAt;

    /// <summary>
    /// No formatting is applied here; values go to TrySetText exactly as the entity holds them.
    /// UpdatedAt is written before CreatedAt.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, DrefesLeagueUser entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(UserId, entity.UserId);
        GameKit.UIUtil.TrySetText(DrefesLeagueId, entity.DrefesLeagueId);
        GameKit.UIUtil.TrySetText(LeagueRank, entity.LeagueRank);
        GameKit.UIUtil.TrySetText(Level, entity.Level);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(CurrentContinuousWinCount, entity.CurrentContinuousWinCount);
        GameKit.UIUtil.TrySetText(BattleRivalUserId, entity.BattleRivalUserId);
        GameKit.UIUtil.TrySetText(WinCount, entity.WinCount);
        GameKit.UIUtil.TrySetText(LoseCount, entity.LoseCount);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);

        AfterBindEntityToView();
    }

    /// <summary>
    /// Forwards null for the dictionary.
    /// </summary>
    public void BindEntityToView(DrefesLeagueUser entity)
    {
        BindEntityToView(null, entity);
    }


    protected virtual void AfterBindEntityToView()
    {

    }
}
