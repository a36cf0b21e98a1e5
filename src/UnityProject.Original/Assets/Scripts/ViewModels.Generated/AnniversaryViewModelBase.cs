/*
 * Fills the labels of an Anniversary view from one entity: name, description, link text and title,
 * the begin and end times, and the record timestamps. BindEntityToView stores the dictionary and
 * entity first, writes every label through UIUtil.TrySetText, and then hands control to the
 * virtual AfterBindEntityToView. The overload without a dictionary binds text only.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using TMPro;

public class AnniversaryViewModelBase : MonoBehaviour
{
    protected Dictionary<string, Asset> assetDictionary;

    protected Anniversary entity;
    public Anniversary Entity => entity;

    [SerializeField]
    protected UILabel Id;
    [SerializeField]
    protected UILabel Name;
    [SerializeField]
    protected UILabel Description;
    [SerializeField]
    protected UILabel Url;
    [SerializeField]
    protected UILabel UrlTitle;
    [SerializeField]
    protected UILabel BeganAt;
    [SerializeField]
    protected UILabel EndedAt;
    [SerializeField]
    protected UILabel CreatedAt;
    [SerializeField]
    protected UILabel UpdatedAt;

    /*
     *  INITIALIZATION
     */
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Anniversary entity)
    {
        this.assetDictionary = assetDictionary;
        // Exposed through Entity, so callers can read back which record the view currently shows.
        this.entity = entity;

        // Requires a non-null entity; the property reads throw otherwise.
        UIUtil.TrySetText(this.Id, entity.Id);
        UIUtil.TrySetText(this.Name, entity.Name);
        UIUtil.TrySetText(this.Description, entity.Description);
        UIUtil.TrySetText(this.Url, entity.Url);
        UIUtil.TrySetText(this.UrlTitle, entity.UrlTitle);
        UIUtil.TrySetText(this.BeganAt, entity.BeganAt);
        UIUtil.TrySetText(this.EndedAt, entity.EndedAt);
        UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);

        // The empty default hook; subclasses override it to format values or load assets after the
        // raw labels are set.
        this.AfterBindEntityToView();
    }

    public void BindEntityToView(Anniversary entity)
    {
        this.BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
