/*
 * Binds a ChapterCategory to six UILabels: the entity and optional asset dictionary are stored,
 * each property goes to its like-named label via GameKit.UIUtil.TrySetText, and
 * AfterBindEntityToView then runs for derived classes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChapterCategoryViewModelBase : MonoBehaviour
{
    protected Dictionary<string, Asset> assetDictionary;
    protected ChapterCategory entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel StoryTypeId;
    [SerializeField]
    protected UILabel OrderNum;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    public ChapterCategory Entity { get { return entity; } }
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, ChapterCategory entity)
    {
        this.assetDictionary = assetDictionary;
        // The fields change before any property is read, so a null entity fails at entity.Id after
        // entity has already been set to null.
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(StoryTypeId, entity.StoryTypeId);
        GameKit.UIUtil.TrySetText(OrderNum, entity.OrderNum);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(ChapterCategory entity)
    {
            BindEntityToView(null, entity);
    }

    /// <summary>
    /// Empty by default; overriding it is optional.
    /// </summary>
    protected virtual void AfterBindEntityToView()
    {
    }
}
