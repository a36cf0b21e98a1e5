/*
 * Copies a ManagementActivity record onto seventeen serialized labels, covering its text, the Ap,
 * Minute, ProducePoint and LovePoint values, the Ss fields, two time ranges, Type and
 * UnlockConditionHash. A bind replaces the stored record and asset dictionary, writes every label
 * in declaration order through GameKit.UIUtil.TrySetText, and then calls the virtual
 * AfterBindEntityToView hook.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ManagementActivityViewModelBase : MonoBehaviour {

    /// <summary>
    /// Set to null by the single-argument overload; protected so an override of the hook can read
    /// it.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;
    protected ManagementActivity entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel Description;

    [SerializeField]
    protected UILabel Ap;

    [SerializeField]
    protected UILabel Minute;

    [SerializeField]
    protected UILabel ProducePoint;

    [SerializeField]
    protected UILabel LovePoint;

    [SerializeField]
    protected UILabel SsAssetCodeSuffix;

    [SerializeField]
    protected UILabel SsMotionId;

    [SerializeField]
    protected UILabel BeganAt;

    [SerializeField]
    protected UILabel EndedAt;

    [SerializeField]
    protected UILabel CampaignBeganAt;

    [SerializeField]
    protected UILabel CampaignEndedAt;

    [SerializeField]
    protected UILabel Type;

    [SerializeField]
    protected UILabel UnlockConditionHash;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    /// <summary>
    /// Returns the last bound ManagementActivity, or null before any bind.
    /// </summary>
    public ManagementActivity Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, ManagementActivity entity) {

        this.assetDictionary = assetDictionary;
        // Stored before the seventeen writes so the hook sees this record; a null entity throws at
        // entity.Id after these assignments.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.Name, entity.Name);
        GameKit.UIUtil.TrySetText(this.Description, entity.Description);
        // Ap, Minute, ProducePoint and LovePoint are shown as given, with no arithmetic or limits
        // applied.
        GameKit.UIUtil.TrySetText(this.Ap, entity.Ap);
        GameKit.UIUtil.TrySetText(this.Minute, entity.Minute);
        GameKit.UIUtil.TrySetText(this.ProducePoint, entity.ProducePoint);
        GameKit.UIUtil.TrySetText(this.LovePoint, entity.LovePoint);
        // SsAssetCodeSuffix and SsMotionId are only displayed here, and no asset is looked up from
        // them.
        GameKit.UIUtil.TrySetText(this.SsAssetCodeSuffix, entity.SsAssetCodeSuffix);
        GameKit.UIUtil.TrySetText(this.SsMotionId, entity.SsMotionId);
        GameKit.UIUtil.TrySetText(this.BeganAt, entity.BeganAt);
        GameKit.UIUtil.TrySetText(this.EndedAt, entity.EndedAt);
        // The campaign range gets its own labels next to BeganAt/EndedAt, and neither range is
        // compared with the other.
        GameKit.UIUtil.TrySetText(this.CampaignBeganAt, entity.CampaignBeganAt);
        GameKit.UIUtil.TrySetText(this.CampaignEndedAt, entity.CampaignEndedAt);
        GameKit.UIUtil.TrySetText(this.Type, entity.Type);
        // UnlockConditionHash is displayed as the record holds it and is not parsed.
        GameKit.UIUtil.TrySetText(this.UnlockConditionHash, entity.UnlockConditionHash);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(ManagementActivity entity) {
        // Forwards with a null dictionary, which drops any earlier one.
        BindEntityToView(null, entity);
    }

    /// <summary>
    /// Runs after every label, including CreatedAt and UpdatedAt, has been written.
    /// </summary>
    protected virtual void AfterBindEntityToView() { }
}
