/*
 * One row of the event ranking list: it binds the event user and that user's User to two view
 * models, using the shared asset dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventRankingScrollViewItem : ScrollViewItem
{
  // -------------------------------------------- Variables

  #region Serialize variables

  [SerializeField]
  private EventUserViewModel eventUserViewModel;

  [SerializeField]
  private UserViewModel userViewModel;

  #endregion


  #region Private variables

  private EventUser eventUser;
  private Dictionary<string, Asset> assetDictionary;

  #endregion

  // -------------------------------------------- Unity lifecycle

  // -------------------------------------------- Events

  #region Protected / Public methods

  public void Initialize(EventUser eventUser, Dictionary<string, Asset> assetDictionary)
  {
    this.eventUser = eventUser;
    this.assetDictionary = assetDictionary;

    this.UpdateView();
  }

  private void UpdateView()
  {
    this.eventUserViewModel.BindEntityToView(assetDictionary, eventUser);
    // eventUser.User is read without a null check, so Initialize needs an event user whose User is
    // set.
    this.userViewModel.BindEntityToView(assetDictionary, this.eventUser.User);
  }
  #endregion

  #region Protected / private methods

  #endregion

}
