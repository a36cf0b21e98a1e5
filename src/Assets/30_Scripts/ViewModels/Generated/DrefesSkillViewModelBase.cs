using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class DrefesSkillViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;

    protected DrefesSkill entity;
    public DrefesSkill Entity { get { return entity; } }

    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel Name;

    [SerializeField]
    protected UILabel Description;

    [SerializeField]
    protected UILabel TypeId;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    /// <summary>
    /// Sets assetDictionary and entity first, so the hook at the end reads the values of this call.
    /// Passing a null entity throws once its Id is read.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, DrefesSkill entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
        GameKit.UIUtil.TrySetText(Description, entity.Description);
        GameKit.UIUtil.TrySetText(TypeId, entity.TypeId);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

        AfterBindEntityToView();
    }

    /// <summary>
    /// For callers with no asset dictionary. Any dictionary kept from an earlier call is replaced
    /// with null.
    /// </summary>
    public void BindEntityToView(DrefesSkill entity)
    {
        BindEntityToView(null, entity);
    }


    protected virtual void AfterBindEntityToView()
    {

    }
}
