/*
 * Displays a CharacterGroup on seven UILabels. BindEntityToView records the entity and the
 * optional asset dictionary, writes each property to the label named after it via
 * GameKit.UIUtil.TrySetText, and closes by calling the virtual AfterBindEntityToView.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterGroupViewModelBase : MonoBehaviour
{
    protected Dictionary<string, Asset> assetDictionary;
    protected CharacterGroup entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel Description;
    [SerializeField]
    protected UILabel TypeId;
    [SerializeField]
    protected UILabel OrderNum;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    public CharacterGroup Entity { get { return entity; } }
    /// <summary>
    /// Calling again rebinds the view, overwriting both stored fields and every label.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, CharacterGroup entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(Description, entity.Description);
        GameKit.UIUtil.TrySetText(TypeId, entity.TypeId);
        GameKit.UIUtil.TrySetText(OrderNum, entity.OrderNum);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(CharacterGroup entity)
    {
            BindEntityToView(null, entity);
    }

    /// <summary>
    /// Override to add work after the labels are filled; calling the base version is not needed
    /// because its body is empty.
    /// </summary>
    protected virtual void AfterBindEntityToView()
    {
    }
}
