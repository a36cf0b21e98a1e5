/*
 * Shows one FilteringTextTagGroup record on four serialized labels. BindEntityToView stores the
 * record and an optional asset dictionary, hands Id, Name, CreatedAt and UpdatedAt to
 * GameKit.UIUtil.TrySetText, and then calls the AfterBindEntityToView hook.
 */
using UnityEngine;
using System.Collections.Generic;

public class FilteringTextTagGroupViewModelBase : MonoBehaviour {

    /// <summary>
    /// Set to null whenever the single-argument overload is used; it is protected, so an override
    /// of the hook can read it.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;
    protected FilteringTextTagGroup entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    public FilteringTextTagGroup Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, FilteringTextTagGroup entity) {

        this.assetDictionary = assetDictionary;
        // Both fields are stored before any label is written, so Entity already returns the new
        // record when the hook runs; a null entity throws on entity.Id after the fields have been
        // overwritten.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.Name, entity.Name);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(FilteringTextTagGroup entity) {
        BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
