/*
 * Copies the fields of a Gift record onto seven serialized labels through
 * GameKit.UIUtil.TrySetText. Callers use either overload of BindEntityToView; both end in the
 * two-argument version, which stores the record, writes the labels and then calls
 * AfterBindEntityToView so subclasses can add their own display.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    protected Gift entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel TypeId;

    [SerializeField]
    protected UILabel ContentTypeId;

    [SerializeField]
    protected UILabel ContentId;

    [SerializeField]
    protected UILabel ContentsCount;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    public Gift Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Gift entity) {

        this.assetDictionary = assetDictionary;
        // Storing before writing means the Entity property and the hook both see this Gift; a null
        // entity throws once these assignments are done.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.TypeId, entity.TypeId);
        GameKit.UIUtil.TrySetText(this.ContentTypeId, entity.ContentTypeId);
        GameKit.UIUtil.TrySetText(this.ContentId, entity.ContentId);
        // ContentsCount is handed over as the record holds it, with no formatting applied here.
        GameKit.UIUtil.TrySetText(this.ContentsCount, entity.ContentsCount);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(Gift entity) {
        // Replaces any stored asset dictionary with null.
        BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
