/*
 * Reads the coin entity returned after a purchase finishes, and its public setter lets callers
 * replace it.
 */
using System.Collections;
using GameKit;

public class PurchaseFinishResponse : ServerResponse
{
	public Coin Coin { get; set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
	{
		Coin = dictionary.ConvertToEntity<Coin>(ValueKey.Coin);
	}
	
	class ValueKey
	{
		public static readonly string Coin = "coin";
	}
}
