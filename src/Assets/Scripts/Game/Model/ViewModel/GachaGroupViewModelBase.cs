/*
 * Binds a GachaGroup record to seven serialized labels: Id, Name, CardBoxTypeId, BeganAt, EndedAt,
 * CreatedAt and UpdatedAt. Each bind overwrites the stored record and asset dictionary, writes
 * every label in field order, and ends with the overridable AfterBindEntityToView hook.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaGroupViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    protected GachaGroup entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel CardBoxTypeId;

    [SerializeField]
    protected UILabel BeganAt;

    [SerializeField]
    protected UILabel EndedAt;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    public GachaGroup Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, GachaGroup entity) {

        this.assetDictionary = assetDictionary;
        // The entity must be non-null; a null argument throws at the first label, after both
        // fields are already replaced.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.Name, entity.Name);
        // BeganAt and EndedAt are passed on as separate values, and no ordering between them is
        // checked here.
        GameKit.UIUtil.TrySetText(this.CardBoxTypeId, entity.CardBoxTypeId);
        GameKit.UIUtil.TrySetText(this.BeganAt, entity.BeganAt);
        GameKit.UIUtil.TrySetText(this.EndedAt, entity.EndedAt);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(GachaGroup entity) {
        // Delegates with a null dictionary, which clears the one kept from any earlier bind.
        BindEntityToView(null, entity);
    }

    /// <summary>
    /// Empty by default; a subclass overrides it to add display logic, and it runs only after all
    /// seven labels have been written.
    /// </summary>
    protected virtual void AfterBindEntityToView() { }
}
