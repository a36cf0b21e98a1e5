/*
 * Fills twelve UILabels from a CollaboCampaign, including its app and store fields.
 * BindEntityToView saves the entity and optional asset dictionary, writes each property to its
 * same-named label with GameKit.UIUtil.TrySetText, and then calls AfterBindEntityToView so derived
 * classes can finish the view.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollaboCampaignViewModelBase : MonoBehaviour
{
    protected Dictionary<string, Asset> assetDictionary;
    /// <summary>
    /// Last bound record; exposed read-only through Entity.
    /// </summary>
    protected CollaboCampaign entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel Description;
    [SerializeField]
    protected UILabel AppName;
    [SerializeField]
    protected UILabel UrlSchema;
    [SerializeField]
    protected UILabel PackageName;
    [SerializeField]
    protected UILabel AppStoreUrl;
    [SerializeField]
    protected UILabel GooglePlayUrl;
    [SerializeField]
    protected UILabel BeganAt;
    [SerializeField]
    protected UILabel EndedAt;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    public CollaboCampaign Entity { get { return entity; } }
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, CollaboCampaign entity)
    {
        // Example: bind with dictionary D, then call the one-argument overload; this line then
        // sets assetDictionary to null rather than keeping D.
        this.assetDictionary = assetDictionary;
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(Description, entity.Description);
        GameKit.UIUtil.TrySetText(AppName, entity.AppName);
        GameKit.UIUtil.TrySetText(UrlSchema, entity.UrlSchema);
        GameKit.UIUtil.TrySetText(PackageName, entity.PackageName);
        GameKit.UIUtil.TrySetText(AppStoreUrl, entity.AppStoreUrl);
        GameKit.UIUtil.TrySetText(GooglePlayUrl, entity.GooglePlayUrl);
        GameKit.UIUtil.TrySetText(BeganAt, entity.BeganAt);
        GameKit.UIUtil.TrySetText(EndedAt, entity.EndedAt);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        // The hook runs after every label write in this method.
        AfterBindEntityToView();
    }

    public void BindEntityToView(CollaboCampaign entity)
    {
            BindEntityToView(null, entity);
    }

    /// <summary>
    /// Empty in the base class.
    /// </summary>
    protected virtual void AfterBindEntityToView()
    {
    }
}
