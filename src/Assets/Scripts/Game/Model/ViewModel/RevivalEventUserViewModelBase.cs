/*
 * Displays a RevivalEventUser record on seven serialized labels: UserId, RevivalEventId,
 * ChallengeCount, ChallengeBeganAt, Point, UpdatedAt and CreatedAt. The two-argument
 * BindEntityToView stores the record and dictionary, writes the labels, and calls
 * AfterBindEntityToView; the one-argument overload forwards with a null dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class RevivalEventUserViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    /// <summary>
    /// Null until the first bind; the record has no Id label, so UserId and RevivalEventId are the
    /// identifying fields shown.
    /// </summary>
    protected RevivalEventUser entity;


    [SerializeField]
    protected UILabel UserId;

    [SerializeField]
    protected UILabel RevivalEventId;

    [SerializeField]
    protected UILabel ChallengeCount;

    [SerializeField]
    protected UILabel ChallengeBeganAt;

    [SerializeField]
    protected UILabel Point;

    [SerializeField]
    protected UILabel UpdatedAt;

    [SerializeField]
    protected UILabel CreatedAt;

    public RevivalEventUser Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, RevivalEventUser entity) {

        this.assetDictionary = assetDictionary;
        // Stored before any label write so the hook reads the same record; entity must not be
        // null.
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.UserId, entity.UserId);
        GameKit.UIUtil.TrySetText(this.RevivalEventId, entity.RevivalEventId);
        // ChallengeCount and ChallengeBeganAt are shown as given, with no counting or timing done
        // here.
        GameKit.UIUtil.TrySetText(this.ChallengeCount, entity.ChallengeCount);
        GameKit.UIUtil.TrySetText(this.ChallengeBeganAt, entity.ChallengeBeganAt);
        GameKit.UIUtil.TrySetText(this.Point, entity.Point);
        // UpdatedAt is written before CreatedAt, following the field declaration order.
        GameKit.UIUtil.TrySetText(this.UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(this.CreatedAt, entity.CreatedAt);
        AfterBindEntityToView();
    }

    public void BindEntityToView(RevivalEventUser entity) {
        // Forwards null, which discards any previously stored dictionary.
        BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }
}
