using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class ElectionViewModelBase : MonoBehaviour {

    /// <summary>
    /// Null when the single-argument overload binds the record, so subclasses must check it before
    /// looking anything up.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;

    protected Election entity;
    public Election Entity { get { return entity; } }

    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel Description;

    [SerializeField]
    protected UILabel TypeId;

    [SerializeField]
    protected UILabel UsedApTicketExchangeRate;

    [SerializeField]
    protected UILabel UsedLpTicketExchangeRate;

    [SerializeField]
    protected UILabel RuleName;

    [SerializeField]
    protected UILabel RuleUrl;

    [SerializeField]
    protected UILabel MiddleResultUrl;

    [SerializeField]
    protected UILabel BeganAt;

    [SerializeField]
    protected UILabel EndedAt;

    [SerializeField]
    protected UILabel MiddleResultShownAt;

    [SerializeField]
    protected UILabel DistributionTicketFinishedAt;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    /// <summary>
    /// Exchange rates and URLs are handed over unchanged. The record must be non-null, since its
    /// properties are read after both fields are stored.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Election entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(Description, entity.Description);
        GameKit.UIUtil.TrySetText(TypeId, entity.TypeId);
        GameKit.UIUtil.TrySetText(UsedApTicketExchangeRate, entity.UsedApTicketExchangeRate);
        GameKit.UIUtil.TrySetText(UsedLpTicketExchangeRate, entity.UsedLpTicketExchangeRate);
        GameKit.UIUtil.TrySetText(RuleName, entity.RuleName);
        GameKit.UIUtil.TrySetText(RuleUrl, entity.RuleUrl);
        GameKit.UIUtil.TrySetText(MiddleResultUrl, entity.MiddleResultUrl);
        GameKit.UIUtil.TrySetText(BeganAt, entity.BeganAt);
        GameKit.UIUtil.TrySetText(EndedAt, entity.EndedAt);
        GameKit.UIUtil.TrySetText(MiddleResultShownAt, entity.MiddleResultShownAt);
        GameKit.UIUtil.TrySetText(DistributionTicketFinishedAt, entity.DistributionTicketFinishedAt);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

        AfterBindEntityToView();
    }

    public void BindEntityToView(Election entity)
    {
        BindEntityToView(null, entity);
    }


    /// <summary>
    /// Runs after all fifteen labels are set.
    /// </summary>
    protected virtual void AfterBindEntityToView()
    {

    }
}
