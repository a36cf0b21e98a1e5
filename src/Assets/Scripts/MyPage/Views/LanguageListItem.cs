/*
 * A selectable language row: the Language setter shows the language's label, and SetSelected
 * toggles the selection marker. LanguageListItemButton forwards taps on its GameObject to the
 * item's OnClick, passing the item itself.
 */
using System;
using GameKit;
using UnityEngine;

public class LanguageListItem : MonoBehaviour
{
  #region Serialize variables

  [SerializeField]
  private UILabel localeNameLabel;

  [SerializeField]
  private UILabel selectLabel;

  #endregion

  #region Property variables

  /// <summary>
  /// Set by the owner; taps made while no handler is assigned are ignored.
  /// </summary>
  public Action<LanguageListItem> OnClick;

  public Language Language
  {
    get { return this.language; }
    set
    {
      this.language = value;
      this.localeNameLabel.text = this.language.Label;
    }
  }
    
  #endregion

  #region Private variables

  private Language language;

  #endregion

  #region Protected / Public methods

  public void SetSelected(bool selected)
  {
    this.selectLabel.gameObject.SetActive(selected);
  }

  #endregion

}

public class LanguageListItemButton : MonoBehaviour
{
  public LanguageListItem Item;

  private void Awake()
  {
    var l = TouchEventListener.Get(this.gameObject);
    // Added with += so other tap handlers already on this listener keep running.
    l.onClick += (_gameObject, _position) =>
    {
      if (this.Item.OnClick != null)
      {
        this.Item.OnClick(this.Item);
      }
    };
  }
}
