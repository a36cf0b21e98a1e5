/*
 * Displays one Chapter record across fifteen UILabels. BindEntityToView remembers the entity and
 * the optional asset dictionary, copies every Chapter property shown into the label with the
 * matching name using GameKit.UIUtil.TrySetText, and then gives derived classes a hook,
 * AfterBindEntityToView, for extra view work.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChapterViewModelBase : MonoBehaviour
{
    /// <summary>
    /// Held for derived classes; it is null after a bind through the entity-only overload.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;
    protected Chapter entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel StoryTypeId;
    [SerializeField]
    protected UILabel CharacterId;
    [SerializeField]
    protected UILabel OrderNum;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    [SerializeField]
    protected UILabel Year;
    [SerializeField]
    protected UILabel TermTypeId;
    [SerializeField]
    protected UILabel CategoryId;
    [SerializeField]
    protected UILabel TimescaleOrderNum;
    [SerializeField]
    protected UILabel ReleasableBeganAt;
    [SerializeField]
    protected UILabel BeganAt;
    [SerializeField]
    protected UILabel EndedAt;
    [SerializeField]
    protected UILabel EventAnnounceId;
    public Chapter Entity { get { return entity; } }
    /// <summary>
    /// Example: binding chapter A with dictionary D and later binding chapter B through the
    /// overload leaves entity as B and assetDictionary as null, since each call overwrites both
    /// fields.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Chapter entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(StoryTypeId, entity.StoryTypeId);
        GameKit.UIUtil.TrySetText(CharacterId, entity.CharacterId);
        GameKit.UIUtil.TrySetText(OrderNum, entity.OrderNum);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(Year, entity.Year);
        GameKit.UIUtil.TrySetText(TermTypeId, entity.TermTypeId);
        GameKit.UIUtil.TrySetText(CategoryId, entity.CategoryId);
        GameKit.UIUtil.TrySetText(TimescaleOrderNum, entity.TimescaleOrderNum);
        GameKit.UIUtil.TrySetText(ReleasableBeganAt, entity.ReleasableBeganAt);
        GameKit.UIUtil.TrySetText(BeganAt, entity.BeganAt);
        GameKit.UIUtil.TrySetText(EndedAt, entity.EndedAt);
        GameKit.UIUtil.TrySetText(EventAnnounceId, entity.EventAnnounceId);
        // Called only after all fifteen labels have been written.
        AfterBindEntityToView();
    }

    public void BindEntityToView(Chapter entity)
    {
            // Passes null, not the previously stored dictionary.
            BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView()
    {
    }
}
