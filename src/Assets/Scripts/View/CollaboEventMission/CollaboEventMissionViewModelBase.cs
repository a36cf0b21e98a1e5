/*
 * Binds a CollaboEventMission to ten UILabels. BindEntityToView stores the mission and optional
 * asset dictionary, copies each property, reward fields included, into the matching label through
 * GameKit.UIUtil.TrySetText, and finally calls the AfterBindEntityToView hook for derived classes.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventMissionViewModelBase : MonoBehaviour
{
    /// <summary>
    /// Held for subclasses, such as overrides of the hook; null after the entity-only overload.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;
    protected CollaboEventMission entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel CollaboEventId;
    [SerializeField]
    protected UILabel TypeId;
    [SerializeField]
    protected UILabel TypeModelId;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel Description;
    [SerializeField]
    protected UILabel Reward;
    [SerializeField]
    protected UILabel RewardUri;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    /// <summary>
    /// Null until BindEntityToView has run.
    /// </summary>
    public CollaboEventMission Entity { get { return entity; } }
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, CollaboEventMission entity)
    {
        this.assetDictionary = assetDictionary;
        // Set before labels are written, so a null mission is stored and the next line throws.
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(CollaboEventId, entity.CollaboEventId);
        GameKit.UIUtil.TrySetText(TypeId, entity.TypeId);
        GameKit.UIUtil.TrySetText(TypeModelId, entity.TypeModelId);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(Description, entity.Description);
        GameKit.UIUtil.TrySetText(Reward, entity.Reward);
        GameKit.UIUtil.TrySetText(RewardUri, entity.RewardUri);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        // Called after all ten labels are set.
        AfterBindEntityToView();
    }

    public void BindEntityToView(CollaboEventMission entity)
    {
            // Uses null as the dictionary.
            BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView()
    {
    }
}
