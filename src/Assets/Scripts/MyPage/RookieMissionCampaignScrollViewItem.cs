/*
 * Shows a rookie mission banner whose badge displays NoticeCount, or empty text when the count is
 * zero or less, and passes banner clicks to the stored callback.
 */
using System;
using UnityEngine;

public class RookieMissionCampaignScrollViewItem : MonoBehaviour
{
  [SerializeField]
  private IconBadge badge = null;

  private Action onClickRookieMission;

  public void Initialize(UserRookieMission userRookieMission, Action onClickRookieMission)
  {
    this.onClickRookieMission = onClickRookieMission;
    if (userRookieMission.NoticeCount > 0)
    {
      badge.Text = userRookieMission.NoticeCount.ToString();
    }
    else
    {
      badge.Text = string.Empty;
    }
  }

  public void OnClickBanner()
  {
    onClickRookieMission();
  }
}
