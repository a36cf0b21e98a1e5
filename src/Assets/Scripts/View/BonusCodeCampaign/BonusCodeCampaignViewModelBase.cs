/*
 * Shows one BonusCodeCampaign record on a set of serialized UI labels: BindEntityToView stores the
 * entity and an optional asset dictionary, copies each field into its label through
 * GameKit.UIUtil.TrySetText, then calls the AfterBindEntityToView hook so derived classes can add
 * their own display work once the labels are filled.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusCodeCampaignViewModelBase : MonoBehaviour
{
    /// <summary>
    /// Kept for derived classes; it is null whenever binding went through the single-argument
    /// overload.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;
    protected BonusCodeCampaign entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel BonusCode;
    [SerializeField]
    protected UILabel PresentMessage;
    [SerializeField]
    protected UILabel BeganAt;
    [SerializeField]
    protected UILabel EndedAt;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    public BonusCodeCampaign Entity { get { return entity; } }
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, BonusCodeCampaign entity)
    {
        // Both fields are assigned before any property is read, so a null entity leaves entity
        // null and then throws at the first label write.
        this.assetDictionary = assetDictionary;
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(BonusCode, entity.BonusCode);
        GameKit.UIUtil.TrySetText(PresentMessage, entity.PresentMessage);
        GameKit.UIUtil.TrySetText(BeganAt, entity.BeganAt);
        GameKit.UIUtil.TrySetText(EndedAt, entity.EndedAt);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(BonusCodeCampaign entity)
    {
            BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView()
    {
    }
}
