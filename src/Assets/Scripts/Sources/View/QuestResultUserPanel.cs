/*
 * Animates user experience and rank after a quest. Initialize shows the values from before the
 * quest. StartAnimations counts the experience label to the current value and fills the gauge in
 * chunks of at most one second; a full gauge raises the shown rank by one and empties. When the
 * level changed, the rank-up callback runs half a second after the last chunk.
 */
using System;
using GameKit;
using UnityEngine;
using Uween;

public class QuestResultUserPanel : MonoBehaviour {
	[SerializeField]
	private UILabel gotExp;
	[SerializeField]
	private UISprite expGauge;
	[SerializeField]
	private UILabel exp;
	[SerializeField]
	private UILabel rank;

	private Action showRankUpViewAction;
	private User user;

	public void Initialize(int gotExp, User user, Action showRankUpViewAction)
	{
		this.user = user;

		this.gotExp.text = TextUtil.NumberFormat (gotExp);
		exp.text = string.Format ("{0}/{1}", user.BeforeExp, user.BeforeNextLevelExp);
		expGauge.fillAmount = (float)user.BeforeExp / (float)user.BeforeNextLevelExp;
		rank.text = user.BeforeLevel.ToString();

		this.showRankUpViewAction = showRankUpViewAction;
	}

	public void StartAnimations()
	{
		var chainManager = ActionChainManager.Create (expGauge.gameObject);

		// Total time is the number of levels gained plus the current fraction: level 3 to 5 with
		// Exp 40 of 80 gives 2.5 seconds, run as chunks of 1, 1 and 0.5.
		var remainElapsedTime = (float)(user.Level - user.BeforeLevel) + (float)user.Exp / (float)user.NextLevelExp;
		exp.text = user.BeforeExp.ToString();
		TweenLabelIntValue.Add (exp.gameObject, remainElapsedTime, user.Exp).From (user.BeforeExp).Then (delegate() {
			exp.text = string.Format ("{0}/{1}", user.Exp, user.NextLevelExp);
        });

		while (0 < remainElapsedTime) {
			// This copy is declared inside the loop, so each delegate keeps its own chunk length,
			// which is also its fill target.
			var tempRemainElapsedTime = 1.0f < remainElapsedTime ? 1.0f : remainElapsedTime;
			chainManager.Add (delegate() {
				TweenFillAmount.Add(expGauge.gameObject, tempRemainElapsedTime, tempRemainElapsedTime).Then (delegate() {
					if(expGauge.fillAmount == 1.0f)
					{
						rank.text = (int.Parse(rank.text) + 1).ToString();
						expGauge.fillAmount = 0.0f;
					}
				});
			}).Wait(tempRemainElapsedTime);
			remainElapsedTime -= tempRemainElapsedTime;
		}

		if (user.Level != user.BeforeLevel) {
			chainManager.Wait (0.5f).Add (delegate() {
				showRankUpViewAction();
			});
		}

		chainManager.Execute ();
	}
}
