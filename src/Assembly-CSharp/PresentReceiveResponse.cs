/*
 * Reads the reply to receiving presents: a result flag, whether an expired item was met, a count
 * and the list of presents from the reply, each under its ValueKey key.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using GameKit;

public class PresentReceiveResponse : ServerResponse
{
	public bool Result { get; private set; }
	public bool HasExpiredItem { get; private set; }

	public int Count { get; private set; }

	public List<Present> Presents { get; private set; }

	/// <summary>
	/// Result, HasExpiredItem and Count are plain reads, so an absent key gives whatever Value
	/// returns for that type.
	/// </summary>
	protected override void AfterInitialize(IDictionary dictionary)
	{
		Result = dictionary.Value<bool>(ValueKey.Result);
		HasExpiredItem = dictionary.Value<bool>(ValueKey.HasExpiredItem);
		Count = dictionary.Value<int>(ValueKey.Count);
		Presents = dictionary.ConvertToEntityList<Present>(ValueKey.Presents);
	}

	class ValueKey
	{
		public static readonly string Result = "result";
		public static readonly string HasExpiredItem = "has_expired_item";
		public static readonly string Count = "count";
		public static readonly string Presents = "presents";
	}
}
