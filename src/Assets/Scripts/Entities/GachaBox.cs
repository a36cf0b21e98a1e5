/*
 * Pairs a gacha id with a card id read from a dictionary; the setters are private, so Initialize
 * is the only way to fill them.
 */
using System.Collections;
using GameKit;

public class GachaBox : IEntity
{
	public GachaBox ()
	{
	}

	public int GachaId {
		get;
		private set;
	}

	public int CardId {
		get;
		private set;
	}

	public void Initialize (IDictionary dictionary)
	{
		GachaId = dictionary.Value<int>(ValueKey.GachaId);
		CardId = dictionary.Value<int>(ValueKey.CardId);
	}

	private class ValueKey
	{
		public static readonly string GachaId = "gacha_id";
		public static readonly string CardId = "card_id";
	}
}
