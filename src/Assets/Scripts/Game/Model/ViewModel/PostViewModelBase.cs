using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Binds a Post record to six serialized labels: Id, TopicId, UserId, PostText, CreatedAt and
/// UpdatedAt. BindEntityToView stores the record and an optional asset dictionary, writes each
/// label through GameKit.UIUtil.TrySetText, and then calls the virtual AfterBindEntityToView hook.
/// </summary>
public class PostViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    /// <summary>
    /// The last bound Post, exposed through Entity; it is null before the first bind.
    /// </summary>
    protected Post entity;


    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel TopicId;

    [SerializeField]
    protected UILabel UserId;

    [SerializeField]
    protected UILabel PostText;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    public Post Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Post entity) {

        this.assetDictionary = assetDictionary;
        // Set before the writes, so the hook sees this Post; the entity must be non-null.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.Id, entity.Id);
        GameKit.UIUtil.TrySetText(this.TopicId, entity.TopicId);
        GameKit.UIUtil.TrySetText(this.UserId, entity.UserId);
        // PostText is passed through unchanged, with no trimming or escaping here.
        GameKit.UIUtil.TrySetText(this.PostText, entity.PostText);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(Post entity) {
        // Forwards with null, which replaces any stored dictionary.
        BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
