using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class EventViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;

    /// <summary>
    /// Typed as EventInfo, so the same record type can be shown by this class and by
    /// EventInfoViewModelBase. Entity returns the last bound record.
    /// </summary>
    protected EventInfo entity;
    public EventInfo Entity { get { return entity; } }

    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel Description;

    [SerializeField]
    protected UILabel BeganAt;

    [SerializeField]
    protected UILabel EndedAt;

    [SerializeField]
    protected UILabel DisplayFinishedAt;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    /// <summary>
    /// Both fields are stored before the labels are written. A null entity throws when Id is read.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, EventInfo entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(Description, entity.Description);
        GameKit.UIUtil.TrySetText(BeganAt, entity.BeganAt);
        GameKit.UIUtil.TrySetText(EndedAt, entity.EndedAt);
        GameKit.UIUtil.TrySetText(DisplayFinishedAt, entity.DisplayFinishedAt);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

        AfterBindEntityToView();
    }

    public void BindEntityToView(EventInfo entity)
    {
        BindEntityToView(null, entity);
    }


    /// <summary>
    /// Override this to add display work after the labels are filled.
    /// </summary>
    protected virtual void AfterBindEntityToView()
    {

    }
}
