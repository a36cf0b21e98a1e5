/*
 * Reads the purchase list: whether a birth date is registered, the age, the coins on offer and a
 * success message for each int key. That map's string keys are parsed to int.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class PurchaseListResponse : ServerResponse
{
	public bool IsBirthDateRegistered { get; private set; }
	public int Age { get; private set; }
	public List<Coin> Coins { get; set; }
	public Dictionary<int, string> SuccessMessageMap { get; set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
	{
		IsBirthDateRegistered = dictionary.Value<bool>(ValueKey.IsBirthDateRegistered);
		Age = dictionary.Value<int>(ValueKey.Age);
		Coins = dictionary.ConvertToEntityList<Coin>(ValueKey.Coins);
		SuccessMessageMap = new Dictionary<int, string>();
		// Keys arrive as strings and are parsed with int.Parse, so "100" with a message becomes
		// entry 100 → that message. A non-numeric key makes the parse throw.
		var _map = dictionary.Dictionary<string>(ValueKey.SuccessMessageMap);
		foreach (var _pair in _map)
			SuccessMessageMap.Add(int.Parse(_pair.Key), _pair.Value);
	}
	
	class ValueKey
	{
		/// <summary>
		/// The key includes the trailing question mark and must match the server field exactly.
		/// </summary>
		public static readonly string IsBirthDateRegistered = "birth_date_registered?";
		public static readonly string Age = "age";
		public static readonly string Coins = "coins";
		public static readonly string SuccessMessageMap = "success_message_map";
	}
}
