/*
 * Copies a RevivalEventPointBonus record onto nine serialized labels, covering RevivalEventId,
 * Point, OriginalTypeId and the ContentTypeId/ContentId/ContentsCount group. Every bind stores the
 * record and an optional asset dictionary, writes the labels in field order through
 * GameKit.UIUtil.TrySetText, and finishes with the overridable AfterBindEntityToView.
 */
using UnityEngine;
using System.Collections.Generic;

public class RevivalEventPointBonusViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    /// <summary>
    /// Replaced on each bind and returned by Entity.
    /// </summary>
    protected RevivalEventPointBonus entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel RevivalEventId;

    [SerializeField]
    protected UILabel Point;

    [SerializeField]
    protected UILabel OriginalTypeId;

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

    public RevivalEventPointBonus Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, RevivalEventPointBonus entity) {

        this.assetDictionary = assetDictionary;
        // The fields change first, so a null entity throws at entity.Id with Entity already null.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.RevivalEventId, entity.RevivalEventId);
        // Point is displayed as stored, and no threshold against a user's points is checked here.
        GameKit.UIUtil.TrySetText(this.Point, entity.Point);
        // OriginalTypeId gets its own label, apart from ContentTypeId.
        GameKit.UIUtil.TrySetText(this.OriginalTypeId, entity.OriginalTypeId);
        GameKit.UIUtil.TrySetText(this.ContentTypeId, entity.ContentTypeId);
        GameKit.UIUtil.TrySetText(this.ContentId, entity.ContentId);
        GameKit.UIUtil.TrySetText(this.ContentsCount, entity.ContentsCount);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(RevivalEventPointBonus entity) {
        // Passing null clears any dictionary kept from an earlier bind.
        BindEntityToView(null, entity);
    }

    /// <summary>
    /// An override runs once all nine labels are set.
    /// </summary>
    protected virtual void AfterBindEntityToView() { }
}
