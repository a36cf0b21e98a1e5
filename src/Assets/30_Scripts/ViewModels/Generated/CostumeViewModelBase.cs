using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class CostumeViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;

    protected Costume entity;
    public Costume Entity { get { return entity; } }

    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel CharacterId;

    [SerializeField]
    protected UILabel UnlockConditionHash;

    [SerializeField]
    protected UILabel OrderNum;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    [SerializeField]
    protected UILabel Description;

    /// <summary>
    /// Description is written last, after the timestamps, following the label declaration order.
    /// The hook runs only after every label call has returned, so a subclass can overwrite any
    /// label text set here.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Costume entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(CharacterId, entity.CharacterId);
        GameKit.UIUtil.TrySetText(UnlockConditionHash, entity.UnlockConditionHash);
        GameKit.UIUtil.TrySetText(OrderNum, entity.OrderNum);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
        GameKit.UIUtil.TrySetText(Description, entity.Description);

        AfterBindEntityToView();
    }

    /// <summary>
    /// Forwards a null asset dictionary, replacing any dictionary stored by an earlier bind.
    /// </summary>
    public void BindEntityToView(Costume entity)
    {
        BindEntityToView(null, entity);
    }


    protected virtual void AfterBindEntityToView()
    {

    }
}
