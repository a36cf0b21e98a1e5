/*
 * One row of the event ranking bonus list: a rank range, up to three reward contents and a receive
 * button. UpdateView sets the button from the event user. It is hidden when the user's rank is
 * outside the range and gray and disabled when there is no event user. Otherwise it is yellow to
 * claim, or blue when already received. OnClickReceive sends the claim only when an event user
 * exists, and marks the row received once the server responds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventRankingBonusScrollViewItem : ScrollViewItem
{
  // -------------------------------------------- Variables

  #region Embedded class

  #endregion

  #region Serialize variables

  [SerializeField]
  private UILabel rankRangeBegin;

  [SerializeField]
  private UILabel rankRangeEnd;

  [SerializeField]
  private NavigationButton navigationButton;

  [SerializeField]
  private ContentViewModel contentViewModel1;

  [SerializeField]
  private ContentViewModel contentViewModel2;

  [SerializeField]
  private ContentViewModel contentViewModel3;

  #endregion

  #region Property variables

  #endregion

  #region Public variables

  #endregion

  #region Private variables

  private EventUser eventUser;
  private EventRankingBonus rankingBonus;
  private Dictionary<string, Asset> assetDictionary;
  private Action<EventRankingBonus> onClickReceive;

  #endregion

  // -------------------------------------------- Unity lifecycle

  // -------------------------------------------- Events

  #region Protected / Public methods

  public void Initialize(EventUser eventUser, EventRankingBonus rankingBonus, Dictionary<string, Asset> assetDictionary, Action<EventRankingBonus> onClickReceive)
  {
    this.eventUser = eventUser;
    this.rankingBonus = rankingBonus;
    this.assetDictionary = assetDictionary;
    this.onClickReceive = onClickReceive;

    this.UpdateView();
  }

  private void UpdateView()
  {
    // Hidden first, so it stays hidden unless a branch below shows it.
    this.navigationButton.gameObject.SetActive(false);

    UIUtil.TrySetText(this.rankRangeBegin, string.Format(AppLocalization.Dictionary.RangeBeginFormat, TextUtil.NumberFormat(rankingBonus.StartRank)));
    UIUtil.TrySetText(this.rankRangeEnd, TextUtil.NumberFormat(rankingBonus.EndRank));

    if (eventUser != null)
    {
      // In range means StartRank <= Rank <= EndRank, bounds included. With a range of 11 to 50,
      // rank 30 or 50 shows the button and rank 51 hides it.
      navigationButton.DisableButton();
      // ランキング範囲内
      if (rankingBonus.StartRank <= eventUser.Rank && eventUser.Rank <= rankingBonus.EndRank)
      {
        // Counts as received when ReceivedRankingBonusMap holds this BonusId set to true; a
        // missing key means not received.
        this.navigationButton.gameObject.SetActive(true);
        // すでに受け取っている場合
        if (this.eventUser.ReceivedRankingBonusMap.ContainsKey(rankingBonus.BonusId) && this.eventUser.ReceivedRankingBonusMap[rankingBonus.BonusId])
        {
          navigationButton.Label.text = AppLocalization.Dictionary.EventAlreadyReceivedButtonTitle;
          navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
        }
        else
        {
          navigationButton.Label.text = AppLocalization.Dictionary.EventReceiveButtonTitle;
          navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
          navigationButton.EnableButton();
        }
      }
    }
    else
    {
      // A null event user gets a gray, disabled button with the in-event title instead of a claim
      // state.
      this.navigationButton.gameObject.SetActive(true);
      navigationButton.DisableButton();
      navigationButton.Label.text = AppLocalization.Dictionary.EventRankingBonusButtonTitleInEvent;
      navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallGray);
    }

    // The first bonus is bound unconditionally, so Bonuses must hold at least one entry or this
    // throws.
    contentViewModel1.BindEntityToView(this.assetDictionary, this.rankingBonus.Bonuses[0]);

    // Slots two and three are hidden first and shown only when a matching bonus exists, so a
    // reused row does not keep old content. Two bonuses show slots one and two only.
    this.contentViewModel2.gameObject.SetActive(false);
    if (1 < this.rankingBonus.Bonuses.Count)
    {
      contentViewModel2.BindEntityToView(this.assetDictionary, this.rankingBonus.Bonuses[1]);
      this.contentViewModel2.gameObject.SetActive(true);
    }

    this.contentViewModel3.gameObject.SetActive(false);
    if (2 < this.rankingBonus.Bonuses.Count)
    {
      contentViewModel3.BindEntityToView(this.assetDictionary, this.rankingBonus.Bonuses[2]);
      this.contentViewModel3.gameObject.SetActive(true);
    }
  }
  #endregion

  #region Protected / private methods

  #endregion

  public void OnClickReceive()
  {
    // A tap with no event user sends nothing.
    if (this.eventUser != null)
    {
      this.ParentController().CommunicateServer(new EventReceiveRankingBonusRequest(this.eventUser.EventId, this.rankingBonus.BonusId), (response) =>
      {
        navigationButton.Label.text = AppLocalization.Dictionary.EventAlreadyReceivedButtonTitle;
        navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
        navigationButton.DisableButton();

        if (this.onClickReceive != null)
        {
          this.onClickReceive(this.rankingBonus);
        }
      });
    }
  }

}
