/*
 * Shows a CharacterBirthday record on eight UILabels; BindEntityToView saves the entity and
 * optional asset dictionary, sends each property to its same-named label via
 * GameKit.UIUtil.TrySetText, then calls the AfterBindEntityToView hook.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterBirthdayViewModelBase : MonoBehaviour
{
    protected Dictionary<string, Asset> assetDictionary;
    protected CharacterBirthday entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel CharacterId;
    [SerializeField]
    protected UILabel CostumeId;
    [SerializeField]
    protected UILabel Url;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    [SerializeField]
    protected UILabel QuestId;
    /// <summary>
    /// Holds whichever record was bound last, null before the first bind.
    /// </summary>
    public CharacterBirthday Entity { get { return entity; } }
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, CharacterBirthday entity)
    {
        this.assetDictionary = assetDictionary;
        // Assigned ahead of the label writes, so a null entity is stored before the first property
        // read throws.
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(CharacterId, entity.CharacterId);
        GameKit.UIUtil.TrySetText(CostumeId, entity.CostumeId);
        GameKit.UIUtil.TrySetText(Url, entity.Url);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(QuestId, entity.QuestId);
        AfterBindEntityToView();
    }

    /// <summary>
    /// Convenience form; it replaces any stored asset dictionary with null.
    /// </summary>
    public void BindEntityToView(CharacterBirthday entity)
    {
            BindEntityToView(null, entity);
    }

    /// <summary>
    /// Runs after the labels are written; the base version does nothing.
    /// </summary>
    protected virtual void AfterBindEntityToView()
    {
    }
}
