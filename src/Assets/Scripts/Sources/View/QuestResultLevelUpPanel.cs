/*
 * Fills the level-up summary with the gained user and card experience, progress text, and
 * horizontal gauges filled to experience divided by next-level experience.
 */
using UnityEngine;
using Uween;
using GameKit;

public class QuestResultLevelUpPanel : MonoBehaviour {
	[SerializeField]
	private UILabel gotUserExpLabel;
	[SerializeField]
	private UILabel gotCardExpLabel;
	[SerializeField]
	private UILabel userExpLabel;
	[SerializeField]
	private UILabel cardExpLabel;
	[SerializeField]
	private UISprite userRankGauge;
	[SerializeField]
	private UISprite cardLevelGauge;

	public void Initialize(int gotUserExp, int gotCardExp, User user, UserCard produceUserCard)
	{
		gotUserExpLabel.SetText(gotUserExp);
		gotCardExpLabel.SetText(gotCardExp);
		userExpLabel.SetText(string.Format("{0}/{1}", user.Exp, user.NextLevelExp));
		// The float casts avoid integer division: Exp 30 with NextLevelExp 120 fills a quarter of
		// the gauge.
		userRankGauge.SetGaugeValue (UIBasicSprite.FillDirection.Horizontal, (float)user.Exp / (float)user.NextLevelExp);

		// ボーダーを超えている場合はスプライトを1にする。文字でMaxを表示
		if (produceUserCard.Level >= produceUserCard.LimitLevel) {
			cardExpLabel.SetText("Max");
			cardLevelGauge.SetGaugeValue(UIBasicSprite.FillDirection.Horizontal, 1.0f);
		} else {
			cardExpLabel.SetText(string.Format("{0}/{1}", produceUserCard.Exp, produceUserCard.NextLevelExp));
			cardLevelGauge.SetGaugeValue(UIBasicSprite.FillDirection.Horizontal, (float)produceUserCard.Exp / (float)produceUserCard.NextLevelExp);
		}
	}
}
