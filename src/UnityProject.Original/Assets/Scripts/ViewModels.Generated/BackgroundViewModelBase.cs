/*
 * Binds one Background record to its labels. The values written are its id, name, description,
 * unlock-condition hash, order number, timestamps, event id, release start time and effect name.
 * The asset dictionary and entity are saved before the labels are filled, and
 * AfterBindEntityToView runs last so a subclass can use both. Calling the one-argument overload
 * leaves the stored dictionary null.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using TMPro;

public class BackgroundViewModelBase : MonoBehaviour
{
    protected Dictionary<string, Asset> assetDictionary;

    protected Background entity;
    public Background Entity => entity;

    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel Description;
    [SerializeField]
    protected UILabel UnlockConditionHash;
    [SerializeField]
    protected UILabel OrderNum;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    [SerializeField]
    protected UILabel EventId;
    [SerializeField]
    protected UILabel ReleasableBeganAt;
    [SerializeField]
    protected UILabel EffectName;

    /*
     *  INITIALIZATION
     */
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Background entity)
    {
        // Replaces any previously bound record, so a reused view always reports the latest entity.
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        // Every line reads from entity, so a null entity throws here.
        UIUtil.TrySetText(this.Id, entity.Id);
        UIUtil.TrySetText(this.Name, entity.Name);
        UIUtil.TrySetText(this.Description, entity.Description);
        UIUtil.TrySetText(this.UnlockConditionHash, entity.UnlockConditionHash);
        UIUtil.TrySetText(this.OrderNum, entity.OrderNum);
        UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        UIUtil.TrySetText(this.EventId, entity.EventId);
        UIUtil.TrySetText(this.ReleasableBeganAt, entity.ReleasableBeganAt);
        UIUtil.TrySetText(this.EffectName, entity.EffectName);

        // Called once per bind, after all labels, including when the dictionary is null.
        this.AfterBindEntityToView();
    }

    public void BindEntityToView(Background entity)
    {
        this.BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
