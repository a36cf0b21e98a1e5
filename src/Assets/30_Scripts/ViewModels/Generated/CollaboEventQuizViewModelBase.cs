/*
 * Shows one CollaboEventQuiz record on screen. A bind call stores the record and an optional asset
 * dictionary, and copies eight of the record's properties into UILabel references assigned in the
 * inspector through GameKit.UIUtil.TrySetText. It then calls a hook that subclasses of this
 * MonoBehaviour override for extra display work.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ViewModel (メンバ変数の宣言とEntityを画面に表示する関数)
/// </summary>
public class CollaboEventQuizViewModelBase : MonoBehaviour {

    /// <summary>
    /// Kept for subclasses to use. It is null when the single-argument overload binds the record,
    /// so any code that reads it must allow for null.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;

    protected CollaboEventQuiz entity;
    public CollaboEventQuiz Entity { get { return entity; } }

    [SerializeField]
    protected UILabel Id;

    [SerializeField]
    protected UILabel CollaboEventId;

    [SerializeField]
    protected UILabel Title;

    [SerializeField]
    protected UILabel Body;

    [SerializeField]
    protected UILabel Hint;

    [SerializeField]
    protected UILabel CollaboEventPresentId;

    [SerializeField]
    protected UILabel CreatedAt;

    [SerializeField]
    protected UILabel UpdatedAt;

    /// <summary>
    /// The entity must not be null. Its properties are read only after both fields are stored, so a
    /// null entity throws a NullReferenceException with entity already set to null.
    /// </summary>
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, CollaboEventQuiz entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(CollaboEventId, entity.CollaboEventId);
        GameKit.UIUtil.TrySetText(Title, entity.Title);
        GameKit.UIUtil.TrySetText(Body, entity.Body);
        GameKit.UIUtil.TrySetText(Hint, entity.Hint);
        GameKit.UIUtil.TrySetText(CollaboEventPresentId, entity.CollaboEventPresentId);
        GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
        GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

        AfterBindEntityToView();
    }

    public void BindEntityToView(CollaboEventQuiz entity)
    {
        BindEntityToView(null, entity);
    }


    protected virtual void AfterBindEntityToView()
    {

    }
}
