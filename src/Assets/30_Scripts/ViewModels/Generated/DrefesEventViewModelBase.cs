using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class DrefesEventViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;

    protected DrefesEvent entity;
    public DrefesEvent Entity { get { return entity; } }

    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel Description;

    [SerializeField]
    protected UILabel ApplicationBeganAt;

    [SerializeField]
    protected UILabel BeganAt;

    [SerializeField]
    protected UILabel EndedAt;

    [SerializeField]
    protected UILabel DisplayFinishedAt;

    [SerializeField]
    protected UILabel PointBonusVersion;

    [SerializeField]
    protected UILabel RankingBonusVersion;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    /// <summary>
    /// Entity must be non-null. The two field assignments happen first, so both the hook and the
    /// Entity property see the arguments of this call.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, DrefesEvent entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(Description, entity.Description);
        GameKit.UIUtil.TrySetText(ApplicationBeganAt, entity.ApplicationBeganAt);
        GameKit.UIUtil.TrySetText(BeganAt, entity.BeganAt);
        GameKit.UIUtil.TrySetText(EndedAt, entity.EndedAt);
        GameKit.UIUtil.TrySetText(DisplayFinishedAt, entity.DisplayFinishedAt);
        GameKit.UIUtil.TrySetText(PointBonusVersion, entity.PointBonusVersion);
        GameKit.UIUtil.TrySetText(RankingBonusVersion, entity.RankingBonusVersion);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

        AfterBindEntityToView();
    }

    public void BindEntityToView(DrefesEvent entity)
    {
        BindEntityToView(null, entity);
    }


    /// <summary>
    /// Empty here. Override this method rather than the non-virtual bind methods to add display
    /// logic.
    /// </summary>
    protected virtual void AfterBindEntityToView()
    {

    }
}
