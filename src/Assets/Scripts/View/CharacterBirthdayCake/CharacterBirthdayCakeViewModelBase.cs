/*
 * Writes a CharacterBirthdayCake's Id, Name, CreatedAt and UpdatedAt into the matching UILabels
 * through GameKit.UIUtil.TrySetText, after storing the entity and optional asset dictionary, and
 * ends by calling the AfterBindEntityToView hook.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterBirthdayCakeViewModelBase : MonoBehaviour
{
    protected Dictionary<string, Asset> assetDictionary;
    protected CharacterBirthdayCake entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    public CharacterBirthdayCake Entity { get { return entity; } }
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, CharacterBirthdayCake entity)
    {
        this.assetDictionary = assetDictionary;
        // A null entity is stored here and then throws at the first property read.
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(CharacterBirthdayCake entity)
    {
            // Passes null for the dictionary.
            BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView()
    {
    }
}
