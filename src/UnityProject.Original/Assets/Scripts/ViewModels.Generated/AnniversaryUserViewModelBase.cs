/*
 * Shows an AnniversaryUser record: BindEntityToView saves the asset dictionary and entity, copies
 * the id, anniversary, user and timestamp values into their serialized labels, and then calls the
 * AfterBindEntityToView hook for subclass work. The single-argument overload passes a null
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using TMPro;

public class AnniversaryUserViewModelBase : MonoBehaviour
{
    protected Dictionary<string, Asset> assetDictionary;

    protected AnniversaryUser entity;
    public AnniversaryUser Entity => entity;

    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel AnniversaryId;
    [SerializeField]
    protected UILabel UserId;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;

    /*
     *  INITIALIZATION
     */
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, AnniversaryUser entity)
    {
        // Stored before any label is written so the hook at the end can read both fields.
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        // Throws if entity is null, because each line reads one of its properties.
        UIUtil.TrySetText(this.Id, entity.Id);
        UIUtil.TrySetText(this.AnniversaryId, entity.AnniversaryId);
        UIUtil.TrySetText(this.UserId, entity.UserId);
        UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);

        this.AfterBindEntityToView();
    }

    public void BindEntityToView(AnniversaryUser entity)
    {
        // Binds with no assets; any subclass hook that loads textures gets a null dictionary.
        this.BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
