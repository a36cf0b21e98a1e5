/*
 * Records one gacha run: Initialize reads the gacha, the cards drawn and the run time, then calls
 * the virtual AfterInitialize, which does nothing here.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using GameKit;

public class GachaHistory : IEntity
{
	private static class ValueKey
	{
		public static readonly string Gacha = "gacha";
		public static readonly string Cards = "cards";
		public static readonly string ExecutedAt = "executed_at";
	}

	public GachaHistory ()
	{
	}

	public Gacha Gacha { get; private set; }
	public List<Card> Cards { get; private set; }
	public DateTime ExecutedAt { get; private set; }

	public void Initialize (IDictionary dictionary)
	{
		Gacha = dictionary.ConvertToEntity<Gacha>(ValueKey.Gacha);
		Cards = dictionary.ConvertToEntityList<Card>(ValueKey.Cards);
		ExecutedAt = dictionary.Value<DateTime>(ValueKey.ExecutedAt);
		// Called last, so an override can read extra keys with Gacha, Cards and ExecutedAt already
		// set.
		AfterInitialize (dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
