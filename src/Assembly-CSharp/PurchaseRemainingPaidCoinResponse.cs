/*
 * Reads the player's remaining paid coin count, and its public setter lets callers update it.
 */
using System.Collections;
using GameKit;

public class PurchaseRemainingPaidCoinResponse : ServerResponse
{
	public int RemainingPaidCoin { get; set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
	{
		RemainingPaidCoin = dictionary.Value<int>(ValueKey.RemainingPaidCoin);
	}
	
	class ValueKey
	{
		public static readonly string RemainingPaidCoin = "remaining_paid_coin";
	}
}
