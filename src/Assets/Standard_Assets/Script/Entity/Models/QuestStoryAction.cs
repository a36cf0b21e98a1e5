/*
 * Story action entity. Initialize casts the type id to StoryActionType, turns the string-keyed
 * jewels map into a map keyed by Jewel.Type, and reads an int point.
 */
using System.Collections.Generic;
using GameKit;

public class QuestStoryAction : IEntity
{
	#region Enum
	public enum StoryActionType
	{
		None = 0,
		Luck = 1,                   // 運、友好度アップ
		Jewel = 2,                  // ジュエルアップ
		Trust = 3,                  // 信頼度アップ
		Fever = 4,                  // フィーバーポイントアップ
		Love = 5,                   // 好感度アップ
		Heart = 6,                  // ハートを減らす
		Coin = 7,
		ProducePoint = 8,				//プロデュースポイントをあげる
		SchoolCoin = 9,
		ValentineFever = 10,        //バレンタインフィーバー専用
	}
	#endregion

	#region Value Key
	private class ValueKey
	{
		public static readonly string TypeId = "type_id";
		public static readonly string JewelsMap = "jewels_map";
		public static readonly string Point = "point";
	}
	#endregion

	#region IEntity
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		// Ids not listed in StoryActionType remain unnamed enum values.
		Type = (StoryActionType)dictionary.Value<int>(ValueKey.TypeId);
		SetJewelsMap(dictionary);
		Point = dictionary.Value<int>(ValueKey.Point);
	}
	#endregion

	#region Private Calss methods
    /// <summary>
    /// For {"3": 10} this sets JewelsMap[(Jewel.Type)3] to 10. A non-numeric key makes int.Parse
    /// throw, and two keys that parse to the same number make Add throw. JewelsMap stays null when
    /// the key is absent.
    /// </summary>
    private void SetJewelsMap(System.Collections.IDictionary dictionary)
    {
        var jewelsMapObject = dictionary.Dictionary<int>(ValueKey.JewelsMap);
        if (jewelsMapObject != null)
        {
            JewelsMap = new Dictionary<Jewel.Type, int>();
            foreach (var item in jewelsMapObject)
            {
                Jewel.Type jewelType = (Jewel.Type)int.Parse(item.Key);
                JewelsMap.Add(jewelType, item.Value);
            }
        }
    }
    #endregion

	public StoryActionType Type
	{
		get;
		private set;
	}
	public Dictionary<Jewel.Type, int> JewelsMap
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
