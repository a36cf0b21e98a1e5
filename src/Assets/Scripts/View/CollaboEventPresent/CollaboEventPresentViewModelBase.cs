/*
 * Shows a CollaboEventPresent on eleven serialized UILabels. BindEntityToView remembers the
 * present and the optional asset dictionary, writes each property, from the title and content
 * fields to the exchange count and bonus code, into the label of the same name via
 * GameKit.UIUtil.TrySetText, and then invokes AfterBindEntityToView.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventPresentViewModelBase : MonoBehaviour
{
    /// <summary>
    /// Null whenever the present was bound through the one-argument overload; subclasses reading it
    /// must allow for that.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;
    protected CollaboEventPresent entity;
    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel CollaboEventId;
    [SerializeField]
    protected UILabel Title;
    [SerializeField]
    protected UILabel ContentTypeId;
    [SerializeField]
    protected UILabel ContentId;
    [SerializeField]
    protected UILabel ContentsCount;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;
    [SerializeField]
    protected UILabel OriginTypeId;
    [SerializeField]
    protected UILabel ExchangeCount;
    [SerializeField]
    protected UILabel BonusCode;
    /// <summary>
    /// Returns the last bound present, or null before any bind.
    /// </summary>
    public CollaboEventPresent Entity { get { return entity; } }
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, CollaboEventPresent entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(CollaboEventId, entity.CollaboEventId);
        GameKit.UIUtil.TrySetText(Title, entity.Title);
        GameKit.UIUtil.TrySetText(ContentTypeId, entity.ContentTypeId);
        GameKit.UIUtil.TrySetText(ContentId, entity.ContentId);
        GameKit.UIUtil.TrySetText(ContentsCount, entity.ContentsCount);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(OriginTypeId, entity.OriginTypeId);
        GameKit.UIUtil.TrySetText(ExchangeCount, entity.ExchangeCount);
        GameKit.UIUtil.TrySetText(BonusCode, entity.BonusCode);
        // Final step, so overrides see the new entity and the filled labels.
        AfterBindEntityToView();
    }

    public void BindEntityToView(CollaboEventPresent entity)
    {
            BindEntityToView(null, entity);
    }

    /// <summary>
    /// Does nothing unless a subclass overrides it.
    /// </summary>
    protected virtual void AfterBindEntityToView()
    {
    }
}
