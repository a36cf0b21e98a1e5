/*
 * Builds one unlock condition from a dictionary. The type id decides whether "value" is read as
 * text or as an integer, and "value2" is read as an integer in every case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class UnlockCondition : IEntity
{
	private class ValueKey
	{
		public static readonly string Value = "value";

		public static readonly string Value2 = "value2";

		public static readonly string TypeId = "type_id";
	}

	public enum ConditionType
	{
		Unknown = 0,
		UserLevel = 1,
		Road = 2,
		LoveRank = 3,
		Quest = 4,
		EventPoint = 5,
		Gacha = 6,
		Text = 7,
		SchoolCoin = 8,
		StoryOnly = 9,
		ManagementCount = 10,
		ManagementCharacter = 11,
		ManagementActivityCount = 12
	}

	public int Value { get; set; }

	public int Value2 { get; set; }

	public string TextValue { get; set; }

	public int TypeId { get; set; }

	public bool IsUnknown => Type == ConditionType.Unknown;

	/// <summary>
	/// The cast accepts any TypeId, including ids with no named member, so IsUnknown is true only
	/// when the id is 0.
	/// </summary>
	public ConditionType Type => (ConditionType)TypeId;

	public void Initialize(IDictionary dictionary)
	{
		TypeId = dictionary.Value<int>(ValueKey.TypeId);
		// Type id 7 is ConditionType.Text. For it, "value" goes into TextValue and Value stays 0;
		// every other type reads "value" as an int.
		if (TypeId == 7)
		{
			TextValue = dictionary.Value<string>(ValueKey.Value);
		}
		else
		{
			Value = dictionary.Value<int>(ValueKey.Value);
		}
		Value2 = dictionary.Value<int>(ValueKey.Value2);
	}
}
