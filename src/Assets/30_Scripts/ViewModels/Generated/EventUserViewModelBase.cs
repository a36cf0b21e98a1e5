using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class EventUserViewModelBase : MonoBehaviour {

    /// <summary>
    /// Null after the one-argument overload binds the record.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;

    protected EventUser entity;
    public EventUser Entity { get { return entity; } }

    [SerializeField]
    protected UILabel UserId;

    [SerializeField]
    protected UILabel EventId;

    [SerializeField]
    protected UILabel UpdatedAt;

    [SerializeField]
    protected UILabel CreatedAt;

    /// <summary>
    /// Entity must be non-null. UpdatedAt is written before CreatedAt, following the label
    /// declaration order.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, EventUser entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(UserId, entity.UserId);
        GameKit.UIUtil.TrySetText(EventId, entity.EventId);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);

        AfterBindEntityToView();
    }

    /// <summary>
    /// Passes null as the asset dictionary.
    /// </summary>
    public void BindEntityToView(EventUser entity)
    {
        BindEntityToView(null, entity);
    }


    protected virtual void AfterBindEntityToView()
    {

    }
}
