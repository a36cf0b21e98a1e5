/*
 * One lesson action read from a dictionary: a message, a type id cast to LessonActionType, a card
 * id and a point value.
 */
using System.Collections.Generic;
using GameKit;

public class QuestLessonAction : IEntity
{
	#region Value Key
	private class ValueKey
	{
		public static readonly string Message = "message";
		public static readonly string TypeId = "type_id";
		public static readonly string CardId = "card_id";
		public static readonly string Point = "point";
	}
	#endregion

	#region IEntity
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		Message = dictionary.Value<string>(ValueKey.Message);
		// Ids outside 0 to 7 become unnamed enum values; 0 is None.
		Type = (LessonActionType)dictionary.Value<int>(ValueKey.TypeId);
		CardId = dictionary.Value<int>(ValueKey.CardId);
		Point = dictionary.Value<int>(ValueKey.Point);
	}
	#endregion

	#region Enum
	/// <summary>
	/// The numeric values must match the ids sent in type_id, because Initialize casts them
	/// directly.
	/// </summary>
	public enum LessonActionType
	{
		None = 0,
		LessonStart = 1,                   // レッスン開始
		Jewel = 2,                         // ジュエルを落とす
		Trust = 3,                         // 信頼度アップ
		FeverPoint = 4,                    // フィーバーポイントアップ
		FeverStart = 5,                    // フィーバー開始
		FeverFinish = 6,                   // フィーバー終了
		FeverJewel = 7,                    // フィーバー時ジュエルアップ
	}
	#endregion

	public string Message
	{
		get;
		private set;
	}
	public LessonActionType Type
	{
		get;
		private set;
	}
	public int CardId
	{
		get;
		private set;
	}
	public int Point
	{
		get;
		private set;
	}
}
