using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class EventAnnounceViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;

    /// <summary>
    /// Holds the record from the latest bind. Entity returns it, and it is null before any bind.
    /// </summary>
    protected EventAnnounce entity;
    public EventAnnounce Entity { get { return entity; } }

    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel CampaignId;

    [SerializeField]
    protected UILabel QuestCategoryId;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel Description;

    [SerializeField]
    protected UILabel Schedule;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    /// <summary>
    /// Stores both arguments before writing the labels, so the hook sees them. A null entity throws
    /// a NullReferenceException at the first property read.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, EventAnnounce entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(CampaignId, entity.CampaignId);
        GameKit.UIUtil.TrySetText(QuestCategoryId, entity.QuestCategoryId);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(Description, entity.Description);
        GameKit.UIUtil.TrySetText(Schedule, entity.Schedule);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

        AfterBindEntityToView();
    }

    /// <summary>
    /// Forwards a null dictionary.
    /// </summary>
    public void BindEntityToView(EventAnnounce entity)
    {
        BindEntityToView(null, entity);
    }


    protected virtual void AfterBindEntityToView()
    {

    }
}
