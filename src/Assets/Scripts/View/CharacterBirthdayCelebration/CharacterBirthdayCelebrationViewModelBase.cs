/*
 * Binds a CharacterBirthdayCelebration to five UILabels: BindEntityToView keeps the entity and
 * optional asset dictionary, copies each property into the like-named label with
 * GameKit.UIUtil.TrySetText, and then runs AfterBindEntityToView for subclasses.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterBirthdayCelebrationViewModelBase : MonoBehaviour
{
    /// <summary>
    /// Available to subclasses after binding; null when the entity-only overload was used.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;
    protected CharacterBirthdayCelebration entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel CharacterBirthdayId;
    [SerializeField]
    protected UILabel StoryId;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    /// <summary>
    /// Null until the first bind.
    /// </summary>
    public CharacterBirthdayCelebration Entity { get { return entity; } }
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, CharacterBirthdayCelebration entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(CharacterBirthdayId, entity.CharacterBirthdayId);
        GameKit.UIUtil.TrySetText(StoryId, entity.StoryId);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        // Called after the five label writes so an override can rely on them.
        AfterBindEntityToView();
    }

    public void BindEntityToView(CharacterBirthdayCelebration entity)
    {
            BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView()
    {
    }
}
