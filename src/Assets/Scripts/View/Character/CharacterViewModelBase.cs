/*
 * Presents a Character profile on twenty-three serialized UILabels. A caller hands the entity,
 * with or without an asset dictionary, to BindEntityToView; it records both, writes each listed
 * property to the label that shares its name through GameKit.UIUtil.TrySetText, and then invokes
 * AfterBindEntityToView so subclasses can extend the display.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derived classes reach the labels, entity and asset dictionary through protected fields and
/// extend binding by overriding the virtual hook.
/// </summary>
public class CharacterViewModelBase : MonoBehaviour
{
    /// <summary>
    /// Set on every bind; null after the one-argument overload is used.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;
    protected Character entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel KanaName;
    [SerializeField]
    protected UILabel EnglishName;
    [SerializeField]
    protected UILabel CatchPhrase;
    [SerializeField]
    protected UILabel Cv;
    [SerializeField]
    protected UILabel Description;
    [SerializeField]
    protected UILabel YearTypeId;
    [SerializeField]
    protected UILabel UnitId;
    [SerializeField]
    protected UILabel ClassTypeName;
    [SerializeField]
    protected UILabel ClubName;
    [SerializeField]
    protected UILabel Height;
    [SerializeField]
    protected UILabel Weight;
    [SerializeField]
    protected UILabel BloodTypeName;
    [SerializeField]
    protected UILabel Birthday;
    [SerializeField]
    protected UILabel Family;
    [SerializeField]
    protected UILabel Hobby;
    [SerializeField]
    protected UILabel OrderNum;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    [SerializeField]
    protected UILabel Ability;
    [SerializeField]
    protected UILabel Favorite;
    [SerializeField]
    protected UILabel Hate;
    /// <summary>
    /// Read-only outside the class; null until BindEntityToView has been called.
    /// </summary>
    public Character Entity { get { return entity; } }
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Character entity)
    {
        // Stored before the labels are touched, so later readers see this call's values even if a
        // label write throws partway.
        this.assetDictionary = assetDictionary;
        this.entity = entity;
        // Label writes are independent and follow the field order; adding a property means adding
        // a serialized label and a matching line here.
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(KanaName, entity.KanaName);
        GameKit.UIUtil.TrySetText(EnglishName, entity.EnglishName);
        GameKit.UIUtil.TrySetText(CatchPhrase, entity.CatchPhrase);
        GameKit.UIUtil.TrySetText(Cv, entity.Cv);
        GameKit.UIUtil.TrySetText(Description, entity.Description);
        GameKit.UIUtil.TrySetText(YearTypeId, entity.YearTypeId);
        GameKit.UIUtil.TrySetText(UnitId, entity.UnitId);
        GameKit.UIUtil.TrySetText(ClassTypeName, entity.ClassTypeName);
        GameKit.UIUtil.TrySetText(ClubName, entity.ClubName);
        GameKit.UIUtil.TrySetText(Height, entity.Height);
        GameKit.UIUtil.TrySetText(Weight, entity.Weight);
        GameKit.UIUtil.TrySetText(BloodTypeName, entity.BloodTypeName);
        GameKit.UIUtil.TrySetText(Birthday, entity.Birthday);
        GameKit.UIUtil.TrySetText(Family, entity.Family);
        GameKit.UIUtil.TrySetText(Hobby, entity.Hobby);
        GameKit.UIUtil.TrySetText(OrderNum, entity.OrderNum);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(Ability, entity.Ability);
        GameKit.UIUtil.TrySetText(Favorite, entity.Favorite);
        GameKit.UIUtil.TrySetText(Hate, entity.Hate);
        // Last step, after all twenty-three labels are set.
        AfterBindEntityToView();
    }

    public void BindEntityToView(Character entity)
    {
            BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView()
    {
    }
}
