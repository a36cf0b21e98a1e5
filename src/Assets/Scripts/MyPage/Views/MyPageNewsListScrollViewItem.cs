/*
 * News list row exposing its button and label for the list to fill.
 */
using UnityEngine;

public class MyPageNewsListScrollViewItem : ScrollViewItem
{
  #region Serialize variables

  public ScrollViewItemButton ItemButton;

  public UILabel ItemLabel;

  #endregion

}
