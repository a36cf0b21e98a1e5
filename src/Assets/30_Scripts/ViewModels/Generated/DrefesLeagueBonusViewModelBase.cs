using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class DrefesLeagueBonusViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;

    protected DrefesLeagueBonus entity;
    public DrefesLeagueBonus Entity { get { return entity; } }

    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel DrefesLeagueId;

    [SerializeField]
    protected UILabel LeagueRank;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    /// <summary>
    /// Stores the dictionary and the record before writing the labels. A null entity throws on the
    /// first property read, after entity has already been replaced with null.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, DrefesLeagueBonus entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(DrefesLeagueId, entity.DrefesLeagueId);
        GameKit.UIUtil.TrySetText(LeagueRank, entity.LeagueRank);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

        AfterBindEntityToView();
    }

    public void BindEntityToView(DrefesLeagueBonus entity)
    {
        BindEntityToView(null, entity);
    }


    /// <summary>
    /// Called once per bind, at the end. It does nothing unless a subclass overrides it.
    /// </summary>
    protected virtual void AfterBindEntityToView()
    {

    }
}
