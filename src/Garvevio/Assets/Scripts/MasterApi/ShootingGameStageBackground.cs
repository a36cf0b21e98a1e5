/*
 * Pairs a background asset code with a count, both read from a dictionary by Initialize, which
 * overwrites them on each call.
 */
using System.Collections;
using UnityEngine;

public class ShootingGameStageBackground : IEntity
{
	protected class ValueKey
	{
		public static readonly string AssetCode = "asset_code";
		public static readonly string Count = "count";
	};

	public string AssetCode { get; set; }

	public int Count { get; set; }

	public void Initialize(IDictionary dictionary)
	{
		AssetCode = dictionary.Value<string>(ValueKey.AssetCode);
		Count = dictionary.Value<int>(ValueKey.Count);
	}
}
