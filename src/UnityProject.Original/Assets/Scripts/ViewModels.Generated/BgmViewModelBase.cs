/*
 * Shows a Bgm record as text: BindEntityToView keeps the asset dictionary and entity, copies the
 * id, name, description, type ids, unlock-condition hash, order number and timestamps into their
 * labels, and finishes with the AfterBindEntityToView hook. The overload without a dictionary
 * stores null for it.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using TMPro;

public class BgmViewModelBase : MonoBehaviour
{
    protected Dictionary<string, Asset> assetDictionary;

    protected Bgm entity;
    public Bgm Entity => entity;

    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel Description;
    [SerializeField]
    protected UILabel TypeId;
    [SerializeField]
    protected UILabel UnlockConditionHash;
    [SerializeField]
    protected UILabel OrderNum;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    [SerializeField]
    protected UILabel TypeModelId;

    /*
     *  INITIALIZATION
     */
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Bgm entity)
    {
        // Saved for subclasses; this class itself shows no textures.
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        // Entity must not be null; each property access would throw.
        UIUtil.TrySetText(this.Id, entity.Id);
        UIUtil.TrySetText(this.Name, entity.Name);
        UIUtil.TrySetText(this.Description, entity.Description);
        UIUtil.TrySetText(this.TypeId, entity.TypeId);
        UIUtil.TrySetText(this.UnlockConditionHash, entity.UnlockConditionHash);
        UIUtil.TrySetText(this.OrderNum, entity.OrderNum);
        UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        UIUtil.TrySetText(this.TypeModelId, entity.TypeModelId);

        // Last step, so an override runs after every base label has been written.
        this.AfterBindEntityToView();
    }

    public void BindEntityToView(Bgm entity)
    {
        // Use this when only text is needed.
        this.BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
