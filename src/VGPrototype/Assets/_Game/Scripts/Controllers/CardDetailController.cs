/*
 * Builds the card detail parameter: the Inspector card id, 1 by default, is set on a new UserCard
 * and then passed under the UserCardID key.
 */
using GameKit;
using UnityEngine;

public class CardDetailControllerActivator : PreloadAssetsControllerActivator {
	[SerializeField] private int cardId = 1;

	public override ControllerParameter CreateControllerParameter() {
		var parameter  = new ControllerParameter();
		var userCard   = new UserCard();
		userCard.CardId = cardId;
		parameter[CardDetailController.ParameterKey.UserCardID] = userCard.CardId;
		return parameter;
	}
}
