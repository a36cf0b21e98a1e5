/*
 * Fills eight serialized labels from a LoginAttention record, including GroupId and the
 * BeganOn/EndedOn pair. Each bind stores the record and an optional asset dictionary, writes the
 * labels in order through GameKit.UIUtil.TrySetText, then calls the virtual AfterBindEntityToView
 * so a subclass can extend the display.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LoginAttentionViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    protected LoginAttention entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel GroupId;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel BeganOn;

    [SerializeField]
    protected UILabel EndedOn;

    [SerializeField]
    protected UILabel Type;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    /// <summary>
    /// Gives the record from the most recent bind; it is null until the first bind.
    /// </summary>
    public LoginAttention Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, LoginAttention entity) {

        this.assetDictionary = assetDictionary;
        // Assigned ahead of the label writes so the hook sees the same record; entity is required
        // to be non-null.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.GroupId, entity.GroupId);
        GameKit.UIUtil.TrySetText(this.Name, entity.Name);
        // BeganOn and EndedOn go to separate labels, and their order is not checked.
        GameKit.UIUtil.TrySetText(this.BeganOn, entity.BeganOn);
        GameKit.UIUtil.TrySetText(this.EndedOn, entity.EndedOn);
        GameKit.UIUtil.TrySetText(this.Type, entity.Type);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(LoginAttention entity) {
        // Calls the full overload with a null dictionary, which overwrites any stored one.
        BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
