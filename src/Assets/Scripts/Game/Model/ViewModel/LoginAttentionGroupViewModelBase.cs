using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Displays a LoginAttentionGroup record on five serialized labels: Id, Name, Type, CreatedAt and
/// UpdatedAt. Both BindEntityToView overloads funnel into the two-argument one, which replaces the
/// stored record and dictionary, sets each label, and finishes with the AfterBindEntityToView hook.
/// </summary>
public class LoginAttentionGroupViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    protected LoginAttentionGroup entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel Type;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    public LoginAttentionGroup Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, LoginAttentionGroup entity) {

        this.assetDictionary = assetDictionary;
        // Fields are replaced first, so a later failure still leaves Entity pointing at this
        // record; a null entity throws at entity.Id.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.Name, entity.Name);
        GameKit.UIUtil.TrySetText(this.Type, entity.Type);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(LoginAttentionGroup entity) {
        // Passing null here clears any asset dictionary left by a previous bind.
        BindEntityToView(null, entity);
    }

    /// <summary>
    /// No-op unless overridden; it runs once per bind, after all five labels are set.
    /// </summary>
    protected virtual void AfterBindEntityToView() { }
}
