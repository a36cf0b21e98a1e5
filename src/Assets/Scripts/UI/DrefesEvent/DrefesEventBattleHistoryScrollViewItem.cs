/*
 * Fills one battle history row: time since the battle, both leader icons, the signed change in
 * matching score, and the rival's name and level. It also sets the win/lose and offense/defense
 * marks, with exactly one mark of each pair active.
 */
using GameKit;
using UnityEngine;

public class DrefesEventBattleHistoryScrollViewItem : MonoBehaviour
{
	/// <summary>
	/// Number of wins a row needs to count as won: a WinCount of 3 or more shows the win mark,
	/// while 2 shows the lose mark.
	/// </summary>
	private static readonly int BattleWinCount = 3;
	[SerializeField]
	private UILabel battledAt;
	[SerializeField]
	private UILabel matchingScoreDiff;
	[SerializeField]
	private UILabel rivalUserName;
	[SerializeField]
	private UILabel rivalUserLevel;
	[SerializeField]
	private UITexture userIcon;
	[SerializeField]
	private UITexture rivalIcon;
	[SerializeField]
	private UITexture winTexture;
	[SerializeField]
	private UITexture loseTexture;
	[SerializeField]
	private UITexture offenseTexture;
	[SerializeField]
	private UITexture defenseTexture;

	public void Initialize(UserCard leaderUserCard, DrefesEventBattleHistory history, System.Collections.Generic.Dictionary<string, Asset> assetDictionary)
	{
		// Elapsed time is measured from BattledAt up to the time service's current time.
		UIUtil.TrySetText(this.battledAt, TextUtil.TimeSpanFormatElapsedTime(history.BattledAt, Service<TimeService>.SharedInstance.CurrentTime));
		UIUtil.TrySetTexture(this.userIcon, assetDictionary, leaderUserCard.IconAssetCode);
		UIUtil.TrySetTexture(this.rivalIcon, assetDictionary, history.RivalLeaderCard.IconAssetCode);
		// Non-negative differences get a leading plus, so 0 reads +0 and 15 reads +15; negative
		// numbers keep their own minus, as in -7.
		UIUtil.TrySetText(this.matchingScoreDiff, (history.MatchingScoreDiff >= 0 ? "+" : string.Empty) + history.MatchingScoreDiff);
		UIUtil.TrySetText(this.rivalUserName, history.RivalUserName);
		UIUtil.TrySetText(this.rivalUserLevel, history.RivalUserLevel.ToString());
		if (history.WinCount >= BattleWinCount)
		{
			UIUtil.TrySetActive(this.winTexture, true);
			UIUtil.TrySetActive(this.loseTexture, false);
		}
		else
		{
			UIUtil.TrySetActive(this.winTexture, false);
			UIUtil.TrySetActive(this.loseTexture, true);
		}
		if (history.Offense)
		{
			UIUtil.TrySetActive(this.offenseTexture, true);
			UIUtil.TrySetActive(this.defenseTexture, false);
		}
		else
		{
			UIUtil.TrySetActive(this.offenseTexture, false);
			UIUtil.TrySetActive(this.defenseTexture, true);
		}
	}
}
