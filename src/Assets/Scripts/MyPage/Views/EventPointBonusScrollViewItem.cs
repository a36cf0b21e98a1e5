/*
 * One row of the event point bonus list: the required point, a first-time-only flag, the reward
 * content and a receive button. Initialize stores the event user, bonus, assets and callback, then
 * sets the button state. OnClickReceive sends the claim to the server; once the response arrives,
 * it marks the row received and notifies the owner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class EventPointBonusScrollViewItem : ScrollViewItem
{
  // -------------------------------------------- Variables

  #region Serialize variables

  [SerializeField]
  private UILabel point;

  [SerializeField]
  private UILabel firstTimeOnly;

  [SerializeField]
  private NavigationButton navigationButton;

  [SerializeField]
  private ContentViewModel contentViewModel;

  #endregion

  #region Private variables

  private EventUser eventUser;
  private EventPointBonus eventBonus;
  private Dictionary<string, Asset> assetDictionary;
  private Action<EventPointBonus> onClickReceive;

  #endregion

  // -------------------------------------------- Unity lifecycle

  // -------------------------------------------- Events

  #region Protected / Public methods

  public void Initialize(EventUser eventUser, EventPointBonus eventBonus, Dictionary<string, Asset> assetDictionary, Action<EventPointBonus> onClickReceive)
  {
    this.eventUser = eventUser;
    this.eventBonus = eventBonus;
    this.assetDictionary = assetDictionary;
    this.onClickReceive = onClickReceive;

    this.UpdateView();
  }

  private void UpdateView()
  {
    if (eventBonus != null)
    {
      // Disabled by default; only the not-yet-received, point-reached case below enables it.
      navigationButton.DisableButton();
      // 初回のみ表示
      this.firstTimeOnly.gameObject.SetActive(eventBonus.FirstOnly);

      // Counts as received only when the map holds the bonus point as a key with true; a missing
      // key means not received.
      if (eventUser.ReceivedPointBonusMap.ContainsKey(eventBonus.Point) && eventUser.ReceivedPointBonusMap[eventBonus.Point])
      {
        navigationButton.Label.text = AppLocalization.Dictionary.EventAlreadyReceivedButtonTitle;
        navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
      }
      else
      {
        // Reached when the user's point is at least the bonus point. A bonus of 500 with a user at
        // 800 is claimable. A bonus of 1000 with 800 leaves the button disabled, with its label
        // and type unchanged.
        if (eventBonus.Point <= eventUser.Point)
        {
          navigationButton.Label.text = AppLocalization.Dictionary.EventReceiveButtonTitle;
          navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallYellow);

          navigationButton.EnableButton();
        }
      }

      UIUtil.TrySetText(this.point, TextUtil.NumberFormat(eventBonus.Point));

      if (eventBonus.Content != null)
      {
        this.contentViewModel.BindEntityToView(assetDictionary, eventBonus.Content);
      }
    }
  }
  #endregion

  #region Protected / private methods

  #endregion

  public void OnClickReceive()
  {
    this.ParentController().CommunicateServer(new EventReceivePointBonusRequest(this.eventUser.EventId, eventBonus.Point), (response) =>
    {
      // Runs inside the server response callback, so the row switches to received only after the
      // response arrives.
      navigationButton.ChangeText(AppLocalization.Dictionary.EventAlreadyReceivedButtonTitle);
      navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
      navigationButton.DisableButton();

      if (this.onClickReceive != null)
      {
        this.onClickReceive(this.eventBonus);
      }
    });
  }

  // -------------------------------------------- Callbacks

}
