/*
 * Turns the GameObject into a dropdown-like button: a tap opens a modal SelectOneView listing the
 * choices, and the picked string is shown in the label and passed to the onValueChanged callback.
 * Initialize must run before a tap or a ChangeValue call, because it stores the choices and the
 * callback and wires the tap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopupListButton : MonoBehaviour
{
  #region Serialize variables

  [SerializeField]
  private UILabel current;

  #endregion

  #region Property variables

  #endregion

  #region Public variables

  #endregion

  #region Private variables

  private List<string> choices;
  private Action<string> onValueChanged;

  #endregion

  // -------------------------------------------- Unity lifecycle

  // -------------------------------------------- Events

  #region Protected / Public methods

  public void Initialize(List<string> choices, Action<string> onValueChanged)
  {
    this.choices = choices;
    this.onValueChanged = onValueChanged;

    var touchEventListener = ComponentUtil.GetComponent<TouchEventListener>(this.gameObject);
    // Assigning rather than adding replaces any earlier handler, so calling Initialize again does
    // not stack popups.
    touchEventListener.onClick = (_go, _pos) =>
    {
      this.ShowPopupList();
    };
  }

  #endregion

  #region Protected / private methods

  private void ShowPopupList()
  {
    var popup = this.ParentController().PresentModalView<SelectOneView>(
      SelectOneView.Prefab,
      LayerDefine.LayerDepth.ModalLayerL5,
      false,
      true
    );

    popup.Initialize(AppLocalization.Dictionary.SelectOne, this.choices, (_selected) =>
    {
      this.ChangeValue(_selected);
      popup.Close();
    });
  }

  public void ChangeValue(string value)
  {
    current.SetText(value);
    onValueChanged(value);
  }
  #endregion

}
