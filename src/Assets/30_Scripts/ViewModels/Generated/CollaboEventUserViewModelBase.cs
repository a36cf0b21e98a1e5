using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class CollaboEventUserViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;

    protected CollaboEventUser entity;
    public CollaboEventUser Entity { get { return entity; } }

    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel CollaboEventId;

    [SerializeField]
    protected UILabel UserId;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, CollaboEventUser entity)
    {
        // Both fields are set before any label is written, so Entity already returns the new
        // record when the hook runs. A later bind replaces the previous record.
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(CollaboEventId, entity.CollaboEventId);
        GameKit.UIUtil.TrySetText(UserId, entity.UserId);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

        AfterBindEntityToView();
    }

    public void BindEntityToView(CollaboEventUser entity)
    {
        BindEntityToView(null, entity);
    }


    protected virtual void AfterBindEntityToView()
    {

    }
}
