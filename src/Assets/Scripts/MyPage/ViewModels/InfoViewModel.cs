/*
 * Renders a news Info entry: date, title, body, an approximate time since publication and a new
 * mark. Setting the Info property rebinds at once, so each assignment refreshes the whole view.
 */
using GameKit;
using System;
using UnityEngine;


public class InfoViewModel : EntityViewModel
{
  #region Embedded class

  #endregion

  #region Serialize variables

  [SerializeField]
  UILabel Date;

  [SerializeField]
  UILabel Title;

  [SerializeField]
  UILabel Body;

  [SerializeField]
  UILabel TimeBefore;

  [SerializeField]
  GameObject NewMark;

  [SerializeField]
  UISprite CategorySprite;

  [SerializeField]
  UILabel CategoryLabel;

  #endregion

  #region Property variables

  public Info Info
  {
    get { return info; }
    set
    {
      info = value;
      BindDataToView();
    }
  }

  #endregion

  #region Public variables

  #endregion

  #region Private variables

  private Info info;

  #endregion

  // -------------------------------------------- Unity lifecycle

  // -------------------------------------------- Events

  #region Protected / Public methods

  protected override void BindDataToView()
  {
    // The localized format receives month, day, hour and minute in that order.
    UIUtil.TrySetText(Date, string.Format(AppLocalization.Dictionary.NewsListDateFormat, Info.PublishedAt.Month, Info.PublishedAt.Day, Info.PublishedAt.Hour, Info.PublishedAt.Minute));
    UIUtil.TrySetText(Title, info.Title);
    UIUtil.TrySetText(Body, string.Format(AppLocalization.Dictionary.BBCodeText, info.Body));

    // Published time minus now, so entries that are already published give a negative span.
    TimeSpan difference = (info.PublishedAt - Service<TimeService>.SharedInstance.CurrentTime);
    TimeBefore.SetText(AppLocalization.LocalizedApproximateTimeDifference(difference));

    // New if published no more than 24 hours ago or in the future. For example, 30 hours ago gives
    // -30h, which is below -24h, so the mark is hidden.
    bool showNew = (difference >= TimeSpan.FromHours(-24));
    UIUtil.TrySetActive(NewMark, showNew);
  }
  #endregion
}
