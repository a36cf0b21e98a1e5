/*
 * Fills an int-to-bool map from a dictionary with numeric string keys, parsing each key; a null
 * conversion adds nothing.
 */
using GameKit;
using System.Collections;
using UnityEngine;

public class ReceivedRookieMissionBonusMap : MapEntity<int, bool>
{
	/**
	 * override point
	 */
	public override void Initialize(IDictionary dictionary)
	{
		var tmpDictionary = dictionary.ToDictionary<bool>();
		if (tmpDictionary != null)
		{
			foreach (var pair in tmpDictionary)
			{
				map.Add (int.Parse(pair.Key), pair.Value);
			}
		}
	}
}
