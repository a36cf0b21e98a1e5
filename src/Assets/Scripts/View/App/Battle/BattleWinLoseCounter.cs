/*
 * Shows the wins and losses so far by turning on the first winCount and the first loseCount
 * sprites; each count stops at BattleConstants.MaxTurnCount.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleWinLoseCounter : MonoBehaviour
{
	[SerializeField]
	List<UISprite> winSprites;
	[SerializeField]
	List<UISprite> loseSprites;

	private int winCount = 0;
	private int loseCount = 0;

	void Start () {
		this.UpdateView ();
	}

	private void UpdateView ()
	{
		// Both sprite lists need at least MaxTurnCount entries.
		for (int i = 0; i < BattleConstants.MaxTurnCount; i++) {
			winSprites [i].gameObject.SetActive (i < winCount);
			loseSprites [i].gameObject.SetActive (i < loseCount);
		}
	}

	public void Win ()
	{
		if (winCount < BattleConstants.MaxTurnCount) {
			winCount ++;
			UpdateView();
		}
	}

	public void Lose ()
	{
		if (loseCount < BattleConstants.MaxTurnCount) {
			loseCount ++;
			UpdateView();
		}
	}
}
