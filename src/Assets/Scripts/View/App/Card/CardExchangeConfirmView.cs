/*
 * Confirms exchanging the chosen cards for points. It shows their names, the sum of their
 * ExchangePoint values and the user's current ProducePoint. On submit it sends a
 * CardExchangeRequest, and it shows a warning dialog first if any card is R, SR, UR or MR. After
 * the response it runs the caller's callback and closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardExchangeConfirmView : TweenView
{
	[SerializeField]
	private UILabel message;
	[SerializeField]
	private UILabel characters;
	[SerializeField]
	private UILabel points;

	public static GameObject Prefab {
		get {
			return Resources.Load<GameObject> ("Prefabs/Card/CardExchangeConfirmView");
		}
	}

	private List<UserCard> cards;
	private Action onSubmitComplete;

	public void Initialize (List<UserCard> cards, Action onSubmitComplete)
	{
		this.cards = cards;
		this.onSubmitComplete = onSubmitComplete;

		string n = string.Empty;
		int point = 0;
		// Builds the name list the same way as CardArchiveConfirmView and also sums the points;
		// cards worth 10 and 25 give 35.
		for (int i = 0; i < cards.Count; i++) {
			n += cards[i].FullName;
			if (i < cards.Count - 1) {
				n += AppLocalization.Dictionary.CardListArchiveCardSeparator;
			}
			point += cards[i].ExchangePoint;
		}
		characters.SetText (n);
		message.SetText (String.Format(AppLocalization.Dictionary.CardExchangeConfirmMessageFormat, point.ToString()));
		points.SetText (String.Format(AppLocalization.Dictionary.CardExchangeConfirmNowPointsFormat,
			GameKit.Service<UserService>.SharedInstance.User.ProducePoint.ToString()));
	}

	public void OnClickSubmit ()
	{
		bool containRare = false;
		foreach (var card in cards) {
			// A single rare card is enough to require the warning, so the loop stops at the first
			// one.
			if (card.RareType == Card.RareType.R || card.RareType == Card.RareType.SR || card.RareType == Card.RareType.UR || card.RareType == Card.RareType.MR) {
				containRare = true;
				break;
			}
		}

		if (containRare) {
			string title = AppLocalization.Dictionary.CardExchangeRareWarningTitle;
			// DoExchange runs only through this dialog's callback, so the request is sent after
			// the player confirms.
			this.ParentController().ShowDialogView(AppLocalization.Dictionary.CardExchangeRareWarningMessage, title, DoExchange);
		} else {
			DoExchange ();
		}
	}

	private void DoExchange ()
	{
		var cardIds = new List<int>();
		foreach (var card in cards) {
			cardIds.Add (card.CardId);
		}
		var request = new CardExchangeRequest (cardIds);
		this.ParentController().CommunicateServer(request, _response => {
			
			if (onSubmitComplete != null) {
				onSubmitComplete();
			}
			
			this.Close();
		});
	}
}
