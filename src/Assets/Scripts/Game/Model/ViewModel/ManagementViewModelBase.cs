/*
 * Fills nine serialized labels from a Management record, including the BeganAt/EndedAt range and
 * the UnlockTypeId and Threshold pair. Each bind stores the record and an optional asset
 * dictionary, writes the labels through GameKit.UIUtil.TrySetText, and ends with the
 * AfterBindEntityToView hook for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagementViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    /// <summary>
    /// Holds the most recent record; nothing resets it apart from the next bind.
    /// </summary>
    protected Management entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel Description;

    [SerializeField]
    protected UILabel BeganAt;

    [SerializeField]
    protected UILabel EndedAt;

    [SerializeField]
    protected UILabel UnlockTypeId;

    [SerializeField]
    protected UILabel Threshold;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    public Management Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Management entity) {

        this.assetDictionary = assetDictionary;
        // Assigned before the labels, so the hook and the Entity property agree; a null entity
        // throws on the first write.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.Name, entity.Name);
        GameKit.UIUtil.TrySetText(this.Description, entity.Description);
        GameKit.UIUtil.TrySetText(this.BeganAt, entity.BeganAt);
        GameKit.UIUtil.TrySetText(this.EndedAt, entity.EndedAt);
        // UnlockTypeId and Threshold are shown side by side, and no unlock test is made here.
        GameKit.UIUtil.TrySetText(this.UnlockTypeId, entity.UnlockTypeId);
        GameKit.UIUtil.TrySetText(this.Threshold, entity.Threshold);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(Management entity) {
        // Passes null as the dictionary, overwriting any stored value.
        BindEntityToView(null, entity);
    }

    /// <summary>
    /// Default does nothing; an override runs after all nine labels are set.
    /// </summary>
    protected virtual void AfterBindEntityToView() { }
}
