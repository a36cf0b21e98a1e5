/*
 * Binds a LoginBonus record to nine serialized labels, among them CharacterId, CostumeId, Type and
 * the BeganOn/EndedOn range. BindEntityToView stores the record and dictionary, writes every label
 * through GameKit.UIUtil.TrySetText, and then calls AfterBindEntityToView for subclass additions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LoginBonusViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    /// <summary>
    /// The most recent record passed to BindEntityToView; it is exposed read-only through Entity.
    /// </summary>
    protected LoginBonus entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel CharacterId;

    [SerializeField]
    protected UILabel BeganOn;

    [SerializeField]
    protected UILabel EndedOn;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    [SerializeField]
    protected UILabel CostumeId;

    [SerializeField]
    protected UILabel Type;

    public LoginBonus Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, LoginBonus entity) {

        this.assetDictionary = assetDictionary;
        // Both fields change before any label does, so a null entity leaves them replaced and then
        // throws on entity.Id.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.Name, entity.Name);
        GameKit.UIUtil.TrySetText(this.CharacterId, entity.CharacterId);
        GameKit.UIUtil.TrySetText(this.BeganOn, entity.BeganOn);
        GameKit.UIUtil.TrySetText(this.EndedOn, entity.EndedOn);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        // CostumeId and Type are written after the timestamps, following the field order rather
        // than the label layout.
        GameKit.UIUtil.TrySetText(this.CostumeId, entity.CostumeId);
        GameKit.UIUtil.TrySetText(this.Type, entity.Type);
        AfterBindEntityToView();
    }

    public void BindEntityToView(LoginBonus entity) {
        // Uses null for the dictionary, so any earlier dictionary is discarded.
        BindEntityToView(null, entity);
    }

    /// <summary>
    /// Empty hook, called once after all nine labels are set.
    /// </summary>
    protected virtual void AfterBindEntityToView() { }
}
