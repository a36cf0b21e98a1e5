/*
 * Shows one Coin record on thirteen serialized UILabels. BindEntityToView stores the Coin and the
 * optional asset dictionary, passes each property, including the price, amount and bonus item
 * fields, to the label of the same name through GameKit.UIUtil.TrySetText, and finally invokes the
 * AfterBindEntityToView hook that derived classes override.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinViewModelBase : MonoBehaviour
{
    /// <summary>
    /// Stored here for derived classes to read; it is null after a bind through the single-argument
    /// overload.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;
    protected Coin entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel PurchaseTypeId;
    [SerializeField]
    protected UILabel Identifier;
    [SerializeField]
    protected UILabel Price;
    [SerializeField]
    protected UILabel Amount;
    [SerializeField]
    protected UILabel OrderNum;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    [SerializeField]
    protected UILabel AdditionalDesc;
    [SerializeField]
    protected UILabel AdditionalName;
    [SerializeField]
    protected UILabel BonusItemId;
    [SerializeField]
    protected UILabel BonusItemCount;
    public Coin Entity { get { return entity; } }
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Coin entity)
    {
        // Both assignments precede the label writes, so a null Coin clears entity and then throws
        // at entity.Id.
        this.assetDictionary = assetDictionary;
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(PurchaseTypeId, entity.PurchaseTypeId);
        GameKit.UIUtil.TrySetText(Identifier, entity.Identifier);
        GameKit.UIUtil.TrySetText(Price, entity.Price);
        GameKit.UIUtil.TrySetText(Amount, entity.Amount);
        GameKit.UIUtil.TrySetText(OrderNum, entity.OrderNum);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(AdditionalDesc, entity.AdditionalDesc);
        GameKit.UIUtil.TrySetText(AdditionalName, entity.AdditionalName);
        GameKit.UIUtil.TrySetText(BonusItemId, entity.BonusItemId);
        GameKit.UIUtil.TrySetText(BonusItemCount, entity.BonusItemCount);
        // Runs once per bind, after all thirteen labels.
        AfterBindEntityToView();
    }

    /// <summary>
    /// Delegates with a null dictionary.
    /// </summary>
    public void BindEntityToView(Coin entity)
    {
            BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView()
    {
    }
}
