/*
 * Shows one Item record on ten serialized labels, covering the identity, text, OrderNum,
 * time-range and type fields. BindEntityToView keeps the record and an optional asset dictionary
 * in protected fields, writes each label in declaration order through GameKit.UIUtil.TrySetText,
 * and then invokes the virtual AfterBindEntityToView hook.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemViewModelBase : MonoBehaviour {

    /// <summary>
    /// Holds null after the single-argument overload runs; it is kept protected so hook overrides
    /// can reach it.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;
    protected Item entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel Description;

    [SerializeField]
    protected UILabel OrderNum;

    [SerializeField]
    protected UILabel BeganAt;

    [SerializeField]
    protected UILabel EndedAt;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    [SerializeField]
    protected UILabel TypeId;

    [SerializeField]
    protected UILabel TypeModelId;

    public Item Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Item entity) {

        this.assetDictionary = assetDictionary;
        // The entity is assigned before the labels are written, so Entity reflects this Item
        // inside the hook; entity must not be null.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.Name, entity.Name);
        GameKit.UIUtil.TrySetText(this.Description, entity.Description);
        GameKit.UIUtil.TrySetText(this.OrderNum, entity.OrderNum);
        // BeganAt and EndedAt are displayed as given, and this class does not compare them.
        GameKit.UIUtil.TrySetText(this.BeganAt, entity.BeganAt);
        GameKit.UIUtil.TrySetText(this.EndedAt, entity.EndedAt);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        // TypeId and TypeModelId are written last, just before the hook, which can rely on every
        // label being set.
        GameKit.UIUtil.TrySetText(this.TypeId, entity.TypeId);
        GameKit.UIUtil.TrySetText(this.TypeModelId, entity.TypeModelId);
        AfterBindEntityToView();
    }

    public void BindEntityToView(Item entity) {
        // Delegates with a null dictionary, dropping any dictionary stored earlier.
        BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
