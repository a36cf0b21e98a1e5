using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class DrefesEventUserViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;

    /// <summary>
    /// Holds the last bound record. It stays null until BindEntityToView is first called, so Entity
    /// returns null before then.
    /// </summary>
    protected DrefesEventUser entity;
    public DrefesEventUser Entity { get { return entity; } }

    [SerializeField]
    protected UILabel UserId;

    [SerializeField]
    protected UILabel DrefesEventId;

    [SerializeField]
    protected UILabel DrefesEventGradeId;

    [SerializeField]
    protected UILabel Level;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel BattleRivalUserId;

    [SerializeField]
    protected UILabel UpdatedAt;

    [SerializeField]
    protected UILabel CreatedAt;

    /// <summary>
    /// UpdatedAt is written before CreatedAt, in the order the labels are declared. A null entity
    /// throws at the first property read.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, DrefesEventUser entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(UserId, entity.UserId);
        GameKit.UIUtil.TrySetText(DrefesEventId, entity.DrefesEventId);
        GameKit.UIUtil.TrySetText(DrefesEventGradeId, entity.DrefesEventGradeId);
        GameKit.UIUtil.TrySetText(Level, entity.Level);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(BattleRivalUserId, entity.BattleRivalUserId);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);

        AfterBindEntityToView();
    }

    /// <summary>
    /// Passing null here means assetDictionary becomes null even if an earlier call supplied one.
    /// </summary>
    public void BindEntityToView(DrefesEventUser entity)
    {
        BindEntityToView(null, entity);
    }


    protected virtual void AfterBindEntityToView()
    {

    }
}
