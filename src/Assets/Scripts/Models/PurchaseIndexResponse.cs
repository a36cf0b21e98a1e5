/*
 * Holds the purchase list reply: the Coin entries as a list, plus three integers for the price
 * already purchased, the paid coin remaining and the price still purchasable. AfterInitialize
 * reads each value from the decoded dictionary under its snake_case key. The setters are public.
 */
using System.Collections;
using System.Collections.Generic;

public class PurchaseIndexResponse : ServerResponse
{
	public PurchaseIndexResponse()
	{
	}

	public List<Coin> Coins {
		get;
		set;
	}

	public int PurchasedPrice {
		get;
		set;
	}

	public int RemainingPaidCoin {
		get;
		set;
	}

	public int PurchasablePrice {
		get;
		set;
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Coins = dictionary.ConvertToEntityList<Coin>(ValueKey.Coins);
		PurchasedPrice = dictionary.Value<int>(ValueKey.PurchasedPrice);
		RemainingPaidCoin = dictionary.Value<int>(ValueKey.RemainingPaidCoin);
		PurchasablePrice = dictionary.Value<int>(ValueKey.PurchasablePrice);
	}
	
	private class ValueKey
	{
		public static readonly string Coins = "coins";
		public static readonly string PurchasedPrice = "purchased_price";
		public static readonly string RemainingPaidCoin = "remaining_paid_coin";
		public static readonly string PurchasablePrice = "purchasable_price";
	}
}
