/*
 * Shows a Drefes entity's Id, Name, CreatedAt and UpdatedAt in four serialized labels, and keeps
 * the entity and an optional asset dictionary for subclasses. Both BindEntityToView overloads end
 * in the AfterBindEntityToView hook, so a subclass gets control only after the base labels are
 * filled.
 */
using UnityEngine;


public class DrefesViewModelBase : MonoBehaviour
{
  // -------------------------------------------- Variables

  #region Serialize variables


  [SerializeField]
  protected UILabel Id;

  [SerializeField]
  protected UILabel Name;

  [SerializeField]
  protected UILabel CreatedAt;

  [SerializeField]
  protected UILabel UpdatedAt;

  #endregion

  #region Property variables

  public Drefes Entity
  {
    get { return entity; }
  }

  #endregion

  #region Public variables

  #endregion

  #region Private variables

  /// <summary>
  /// Null when the single-argument overload was used, so subclasses reading it in the hook must
  /// allow for that.
  /// </summary>
  protected System.Collections.Generic.Dictionary<string, Asset> assetDictionary;
  protected Drefes entity;

  #endregion

  // -------------------------------------------- Events

  #region Protected / Public methods

  public void BindEntityToView(System.Collections.Generic.Dictionary<string, Asset> assetDictionary, Drefes entity)
  {
    this.assetDictionary = assetDictionary;
    this.entity = entity;

    GameKit.UIUtil.TrySetText(Id, entity.Id);
    GameKit.UIUtil.TrySetText(Name, entity.Name);
    GameKit.UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
    GameKit.UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

    AfterBindEntityToView();
  }

  public void BindEntityToView(Drefes entity)
  {
    BindEntityToView(null, entity);
  }

  #endregion

  #region Protected / private methods
  /// <summary>
  /// Runs last in BindEntityToView, after entity and assetDictionary are stored; it does nothing
  /// here.
  /// </summary>
  protected virtual void AfterBindEntityToView()
  {

  }
  #endregion

}
