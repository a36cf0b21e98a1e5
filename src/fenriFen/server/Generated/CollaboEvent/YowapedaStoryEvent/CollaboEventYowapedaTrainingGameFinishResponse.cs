/*
 * Holds the four ints returned when a training game finishes: ItemCount, the base and with-item
 * cycling distances, and TotalCyclingDistance, each read with Value<int>.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventYowapedaTrainingGameFinishResponse : ServerResponse
{
	public int ItemCount { get; private set; }
	public int ResultCyclingDistanceBase { get; private set; }
	/// <summary>
	/// The base and with-item distances are sent separately, and this class neither derives one
	/// from the other nor adds either into TotalCyclingDistance.
	/// </summary>
	public int ResultCyclingDistanceWithItem { get; private set; }
	public int TotalCyclingDistance { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.ItemCount = dictionary.Value<int>(ValueKey.ItemCount);
		this.ResultCyclingDistanceBase = dictionary.Value<int>(ValueKey.ResultCyclingDistanceBase);
		this.ResultCyclingDistanceWithItem = dictionary.Value<int>(ValueKey.ResultCyclingDistanceWithItem);
		this.TotalCyclingDistance = dictionary.Value<int>(ValueKey.TotalCyclingDistance);
	}

	private class ValueKey
	{
		public static readonly string ItemCount = "item_count";
		public static readonly string ResultCyclingDistanceBase = "result_cycling_distance_base";
		public static readonly string ResultCyclingDistanceWithItem = "result_cycling_distance_with_item";
		public static readonly string TotalCyclingDistance = "total_cycling_distance";
	}
}
