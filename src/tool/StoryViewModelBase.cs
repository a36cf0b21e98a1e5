// ReSharper disable InconsistentNaming
using UnityEngine;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Displays one Story record in labels wired in the Unity inspector. Both record-taking overloads
/// store their arguments and then call the parameterless BindEntityToView, which writes the stored
/// record into the labels and finishes with the overridable AfterBindEntityToView; calling the
/// parameterless method alone redraws whatever record is currently stored.
/// </summary>
public class StoryViewModelBase : MonoBehaviour
{
    // variables
    protected Dictionary<string, Asset> assetDictionary;
    protected Story entity;

    // UI objects
    [SerializeField] protected UILabel Id;
    [SerializeField] protected UILabel Title;
    [SerializeField] protected UILabel SubTitle;
    [SerializeField] protected UILabel ChapterId;
    [SerializeField] protected UILabel TypeId;
    [SerializeField] protected UILabel WriterId;
    [SerializeField] protected UILabel OrderNum;
    [SerializeField] protected UILabel UnlockLevel;
    [SerializeField] protected UILabel ContentTypeId;
    [SerializeField] protected UILabel ContentId;
    [SerializeField] protected UILabel ContentsCount;
    [SerializeField] protected UILabel CreatedAt;
    [SerializeField] protected UILabel UpdatedAt;

    // propertys
    public Story Entity { get { return entity; } }

    // methods
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Story entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        BindEntityToView();
    }

    public void BindEntityToView(Story entity)
    {
        // Unlike the two-argument overload, this one leaves assetDictionary as it was, so a
        // dictionary from an earlier bind is kept, and the field stays null if none was ever
        // given.
        this.entity = entity;

        BindEntityToView();
    }

    /// <summary>
    /// Reads the entity field, so a record must already have been stored through one of the
    /// overloads.
    /// </summary>
    public void BindEntityToView()
    {
        UIUtil.TrySetText(Id, entity.Id);
        UIUtil.TrySetText(Title, entity.Title);
        UIUtil.TrySetText(SubTitle, entity.SubTitle);
        UIUtil.TrySetText(ChapterId, entity.ChapterId);
        UIUtil.TrySetText(WriterId, entity.WriterId);
        UIUtil.TrySetText(OrderNum, entity.OrderNum);

        // Runs after the labels above are written, so an override can change them or fill in other
        // labels.
        AfterBindEntityToView();
    }

    // abstract,virtualメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
    // ここから下はカスタム可能。リファレンス取ったり

    protected virtual void AfterBindEntityToView()
    {
    }
}
