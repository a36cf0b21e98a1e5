/*
 * Displays a MiniCostume record on eight serialized labels, among them AssetCode, CharacterId and
 * OrderNum. The two-argument BindEntityToView stores the record and dictionary, writes each label,
 * and calls AfterBindEntityToView; the single-argument form forwards with a null dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniCostumeViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    protected MiniCostume entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel AssetCode;

    [SerializeField]
    protected UILabel CharacterId;

    [SerializeField]
    protected UILabel Description;

    [SerializeField]
    protected UILabel OrderNum;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    public MiniCostume Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, MiniCostume entity) {

        this.assetDictionary = assetDictionary;
        // Fields are replaced before the writes, so a null entity leaves them changed and then
        // throws at entity.Id.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.Name, entity.Name);
        // AssetCode is only shown as text here, and no lookup is made in assetDictionary.
        GameKit.UIUtil.TrySetText(this.AssetCode, entity.AssetCode);
        GameKit.UIUtil.TrySetText(this.CharacterId, entity.CharacterId);
        GameKit.UIUtil.TrySetText(this.Description, entity.Description);
        // OrderNum is displayed as stored, with no sorting done in this class.
        GameKit.UIUtil.TrySetText(this.OrderNum, entity.OrderNum);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(MiniCostume entity) {
        // Uses null for the dictionary, discarding any kept from an earlier bind.
        BindEntityToView(null, entity);
    }

    /// <summary>
    /// Called after all eight labels are written.
    /// </summary>
    protected virtual void AfterBindEntityToView() { }
}
