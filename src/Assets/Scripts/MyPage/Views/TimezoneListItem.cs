/*
 * A selectable timezone row: the Timezone setter shows the timezone's label, and SetSelected
 * toggles the selection marker. TimezoneListItemButton forwards taps on its GameObject to the
 * item's OnClick, passing the item itself.
 */
using System;
using GameKit;
using UnityEngine;

public class TimezoneListItem : MonoBehaviour
{
  #region Serialize variables

  [SerializeField]
  private UILabel timezoneNameLabel;

  [SerializeField]
  private UILabel selectLabel;

  #endregion

  #region Property variables

  /// <summary>
  /// Set by the owner; taps made while no handler is assigned are ignored.
  /// </summary>
  public Action<TimezoneListItem> OnClick;

  public Timezone Timezone
  {
    get { return this.timezone; }
    set
    {
      this.timezone = value;
      this.timezoneNameLabel.text = this.timezone.Label;
    }
  }
    
  #endregion

  #region Private variables

  private Timezone timezone;

  #endregion

  #region Protected / Public methods

  public void SetSelected(bool selected)
  {
    this.selectLabel.gameObject.SetActive(selected);
  }

  #endregion

}

public class TimezoneListItemButton : MonoBehaviour
{
  public TimezoneListItem Item;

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
