/*
 * Asks the player to confirm keeping the chosen cards, then sends their ids in a
 * CardPreserveRequest. The caller's callback runs after the server responds, and the view then
 * closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardArchiveConfirmView : TweenView
{
	[SerializeField]
	private UILabel characters;
	[SerializeField]
	private UILabel message;

	public static GameObject Prefab {
		get {
			return Resources.Load<GameObject> ("Prefabs/Card/CardArchiveConfirmView");
		}
	}

	private List<UserCard> cards;
	private Action onSubmitComplete;

	public void Initialize (List<UserCard> cards, Action onSubmitComplete)
	{
		this.cards = cards;
		this.onSubmitComplete = onSubmitComplete;

		string n = string.Empty;
		// Joins the names with the separator, so cards A, B and C read "A", separator, "B",
		// separator, "C", with no separator at the end.
		for (int i = 0; i < cards.Count; i++) {
			n += cards[i].FullName;
			if (i < cards.Count - 1) {
				n += AppLocalization.Dictionary.CardListArchiveCardSeparator;
			}
		}
		characters.SetText (n);
		message.SetText (AppLocalization.Dictionary.CardArchiveConfirmMessageFormat);
	}

	public void OnClickSubmit ()
	{
		var cardIds = new List<int>();
		foreach (var card in cards) {
			cardIds.Add (card.CardId);
		}
		var request = new CardPreserveRequest (cardIds);
		// The callback and Close run only inside the response handler.
		this.ParentController().CommunicateServer(request, _response => {
			
			if (onSubmitComplete != null) {
				onSubmitComplete();
			}
			
			this.Close();
		});
	}
}
