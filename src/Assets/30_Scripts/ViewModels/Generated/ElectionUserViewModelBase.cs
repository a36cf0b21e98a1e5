using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class ElectionUserViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;

    /// <summary>
    /// Null until the first bind, and each later bind replaces it. Entity exposes it to other
    /// components without a setter.
    /// </summary>
    protected ElectionUser entity;
    public ElectionUser Entity { get { return entity; } }

    [SerializeField]
    protected UILabel UserId;

    [SerializeField]
    protected UILabel ElectionId;

    [SerializeField]
    protected UILabel TicketCount;

    [SerializeField]
    protected UILabel UsedTicketCount;

    [SerializeField]
    protected UILabel UsedApStack;

    [SerializeField]
    protected UILabel UsedLpStack;

    [SerializeField]
    protected UILabel UpdatedAt;

    [SerializeField]
    protected UILabel CreatedAt;

    /// <summary>
    /// The eight labels are written in declaration order, with UpdatedAt before CreatedAt. The hook
    /// runs last, after all of them.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, ElectionUser entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(UserId, entity.UserId);
        GameKit.UIUtil.TrySetText(ElectionId, entity.ElectionId);
        GameKit.UIUtil.TrySetText(TicketCount, entity.TicketCount);
        GameKit.UIUtil.TrySetText(UsedTicketCount, entity.UsedTicketCount);
        GameKit.UIUtil.TrySetText(UsedApStack, entity.UsedApStack);
        GameKit.UIUtil.TrySetText(UsedLpStack, entity.UsedLpStack);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);

        AfterBindEntityToView();
    }

    public void BindEntityToView(ElectionUser entity)
    {
        BindEntityToView(null, entity);
    }


    protected virtual void AfterBindEntityToView()
    {

    }
}
