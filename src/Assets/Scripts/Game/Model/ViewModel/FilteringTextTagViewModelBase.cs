/*
 * Fills four serialized labels from a FilteringTextTag record, then calls the virtual
 * AfterBindEntityToView hook. The record and an optional asset dictionary are kept in protected
 * fields for subclasses to use.
 */
using UnityEngine;
using System.Collections.Generic;

public class FilteringTextTagViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    protected FilteringTextTag entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    /// <summary>
    /// Returns the record from the last bind, or null before the first one.
    /// </summary>
    public FilteringTextTag Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, FilteringTextTag entity) {

        this.assetDictionary = assetDictionary;
        // The entity is stored first, so a hook override that reads Entity sees this record;
        // entity must be non-null, or entity.Id throws.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.Name, entity.Name);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(FilteringTextTag entity) {
        // Passing null discards any dictionary stored by an earlier two-argument bind.
        BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
