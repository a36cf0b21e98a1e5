/*
 * Fills twelve serialized UILabels from one Campaign record. The caller passes the entity, and
 * optionally an asset dictionary, to BindEntityToView, which stores both, writes each property
 * into the label of the same name via GameKit.UIUtil.TrySetText, and finishes with the overridable
 * AfterBindEntityToView hook.
 */
using System.Collections.Generic;
using UnityEngine;

public class CampaignViewModelBase : MonoBehaviour
{
    protected Dictionary<string, Asset> assetDictionary;
    protected Campaign entity;
    /// <summary>
    /// Each label is editable in the Unity Inspector through SerializeField; the binding code pairs
    /// it with the entity property of the same name.
    /// </summary>
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel Description;
    [SerializeField]
    protected UILabel TypeId;
    [SerializeField]
    protected UILabel Url;
    [SerializeField]
    protected UILabel ControllerName;
    [SerializeField]
    protected UILabel BeganAt;
    [SerializeField]
    protected UILabel EndedAt;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    [SerializeField]
    protected UILabel OrderNum;
    [SerializeField]
    protected UILabel SiteName;
    /// <summary>
    /// Returns the entity from the most recent bind, or null before the first one.
    /// </summary>
    public Campaign Entity { get { return entity; } }
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Campaign entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(Description, entity.Description);
        GameKit.UIUtil.TrySetText(TypeId, entity.TypeId);
        GameKit.UIUtil.TrySetText(Url, entity.Url);
        GameKit.UIUtil.TrySetText(ControllerName, entity.ControllerName);
        GameKit.UIUtil.TrySetText(BeganAt, entity.BeganAt);
        GameKit.UIUtil.TrySetText(EndedAt, entity.EndedAt);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(OrderNum, entity.OrderNum);
        GameKit.UIUtil.TrySetText(SiteName, entity.SiteName);
        // Runs last, so an override sees the new entity and the labels already written.
        AfterBindEntityToView();
    }

    public void BindEntityToView(Campaign entity)
    {
            BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView()
    {
    }
}
