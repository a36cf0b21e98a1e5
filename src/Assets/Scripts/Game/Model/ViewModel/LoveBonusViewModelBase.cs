/*
 * Shows a LoveBonus record on nine serialized labels, covering CharacterId, Rank and the
 * ContentTypeId/ContentId/ContentsCount group. The two-argument BindEntityToView stores the record
 * and an optional asset dictionary, writes each label in order, and calls the overridable
 * AfterBindEntityToView; the one-argument overload forwards with a null dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoveBonusViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    /// <summary>
    /// Null until the first bind; it is replaced on every bind.
    /// </summary>
    protected LoveBonus entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel CharacterId;

    [SerializeField]
    protected UILabel Rank;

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

    public LoveBonus Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, LoveBonus entity) {

        this.assetDictionary = assetDictionary;
        // Because the fields are set first, the hook and Entity both see this LoveBonus; the
        // entity must be non-null.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.Name, entity.Name);
        GameKit.UIUtil.TrySetText(this.CharacterId, entity.CharacterId);
        // Rank is passed to the label as the record holds it, with no range check here.
        GameKit.UIUtil.TrySetText(this.Rank, entity.Rank);
        // The three content values are written to separate labels and are not combined or
        // cross-checked.
        GameKit.UIUtil.TrySetText(this.ContentTypeId, entity.ContentTypeId);
        GameKit.UIUtil.TrySetText(this.ContentId, entity.ContentId);
        GameKit.UIUtil.TrySetText(this.ContentsCount, entity.ContentsCount);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(LoveBonus entity) {
        // Clears any stored dictionary by forwarding null.
        BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
