/*
 * Displays one AnniversaryPresent record as text: BindEntityToView stores the asset dictionary and
 * entity, writes each entity value into its matching serialized label, then calls
 * AfterBindEntityToView so a subclass can add its own display. The one-argument overload binds
 * with a null asset dictionary, so any subclass hook must cope with that.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using TMPro;

public class AnniversaryPresentViewModelBase : MonoBehaviour
{
    /// <summary>
    /// Kept only for subclasses; nothing in this class reads it, and it is null after the
    /// one-argument overload.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;

    protected AnniversaryPresent entity;
    public AnniversaryPresent Entity => entity;

    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel AnniversaryId;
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

    /*
     *  INITIALIZATION
     */
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, AnniversaryPresent entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        // The entity must be non-null; the first property read would throw otherwise.
        UIUtil.TrySetText(this.Id, entity.Id);
        UIUtil.TrySetText(this.AnniversaryId, entity.AnniversaryId);
        UIUtil.TrySetText(this.ContentTypeId, entity.ContentTypeId);
        UIUtil.TrySetText(this.ContentId, entity.ContentId);
        UIUtil.TrySetText(this.ContentsCount, entity.ContentsCount);
        UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);

        // Runs last, so a subclass sees both stored fields and the finished base labels.
        this.AfterBindEntityToView();
    }

    public void BindEntityToView(AnniversaryPresent entity)
    {
        this.BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
