/*
 * Parses one road node record from a dictionary into public fields. Optional keys become nullable
 * ints, and the string-keyed jewel cost map becomes an int-keyed one. The node's attribute type
 * picks its icon sprite name. CreateStartNode builds a start node without any dictionary. IsSmall
 * and HasParameter classify nodes for display from the type, position and child links.
 * SetSpriteName must run after AttributeType is set, which both Initialize and CreateStartNode do.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/**
 * Roadでの「ノード」を把握するため、road_boardsテーブルの1つのレコードを解析するための情報クラス。
 * road_boardsテーブルは、ユニット固有のレコードと、全ユニットに共通する「共通レコード」の2つがある。
 * このクラスは、その2つを統合しアプリケーション側の都合に合わせたフォーマットにしたもの。
 * API仕様書は「Layer2」も参照すること。
 */
public class RoadNode : IEntity
{
	class ValueKey {
		public static readonly string ID = "id";
		public static readonly string AttributeTypeId = "type_id";
		public static readonly string Value = "val";
		public static readonly string Child1Id = "c1_id";
		public static readonly string Child2Id = "c2_id";
		public static readonly string JewelCostMap = "j_map";
		public static readonly string CoinCost = "coin";
		public static readonly string Depth = "depth";
		public static readonly string Position = "pos";
		public static readonly string RequiredCardsCount = "req_num";
		public static readonly string RequiredLevel = "req_lvl";
		public static readonly string ContentName = "content_name";
		public static readonly string ContentDescription = "content_description";
	};

	/// <summary>
	/// Members get type_id values in declaration order, from START at 0 through DANCE at 1 to VOICE
	/// at 10, so reordering or inserting members changes which id each name receives.
	/// </summary>
	public enum AttributeTypeEnum
	{
		START = 0,
		DANCE,
		VOCAL,
		PERF,
		EVOLUTION,
		DREFES_SKILL,
		LESSON_SKILL,
		STORY,
		COSTUME,
		BACKGROUND,
		VOICE,
	};

	/// <summary>
	/// ID
	/// </summary>
	public int ID;

	/// <summary>
	/// 属性
	/// </summary>
	public AttributeTypeEnum AttributeType;

	/// <summary>
	/// 値
	/// </summary>
	public int Value;

	/// <summary>
	/// 子1ID
	/// </summary>
	public int? Child1Id;

	/// <summary>
	/// 子2ID
	/// </summary>
	public int? Child2Id;

	/// <summary>
	/// key:jewelId
	/// value:cost
	/// </summary>
	public Dictionary<int,int> JewelCostMap;


	/// <summary>
	/// 必要コイン数
	/// </summary>
	public int? CoinCost;

	/// <summary>
	/// Depth
	/// </summary>
	public int Depth;

	/// <summary>
	/// Position
	/// </summary>
	public int Position;

	/// <summary>
	/// 必要レベル
	/// </summary>
	public int? RequiredLevel;

	/// <summary>
	/// コンテンツ名
	/// </summary>
	public string ContentName;

	/// <summary>
	/// コンテンツの説明
	/// </summary>
	public string ContentDescription;

	/// <summary>
	/// Builds the start node in code rather than from a record: ID 0, a single child with ID 1,
	/// position 3 and depth -1; all other fields keep their defaults, so JewelCostMap stays null.
	/// </summary>
	public static RoadNode CreateStartNode()
	{
		RoadNode roadNode = new RoadNode ();
		roadNode.ID = 0;
		roadNode.AttributeType = AttributeTypeEnum.START;
		roadNode.Child1Id = 1;
		roadNode.Position = 3;
		roadNode.Depth = -1;
		roadNode.SetSpriteName ();
		return roadNode;
	}

	/// <summary>
	/// 表示時に使用するスプライトの名前
	/// </summary>
	public string SpriteName { get; set; }

	public void Initialize(IDictionary dictionary) {
		ID = dictionary.Value<int> (ValueKey.ID);
		// This is a plain cast, so a type_id outside 0 to 10 gives an unnamed enum value and
		// SetSpriteName then leaves SpriteName unchanged.
		AttributeType = (AttributeTypeEnum)dictionary.Value<int> (ValueKey.AttributeTypeId);
		SetSpriteName ();
		Value = dictionary.Value<int> (ValueKey.Value);

		// Optional keys are read only when they are present, so an absent child, coin cost or
		// required level stays null rather than becoming 0.
		if(dictionary.IsContains(ValueKey.Child1Id)) {
			Child1Id = dictionary.Value<int> (ValueKey.Child1Id);
		}
		if(dictionary.IsContains(ValueKey.Child2Id)) {
			Child2Id = dictionary.Value<int> (ValueKey.Child2Id);
		}

		// The raw map has string keys, and each is converted below with int.Parse, which throws on
		// a non-numeric key; for example, {"3": 50} becomes {3: 50}.
		Dictionary<string, int> jewelCostMapRaw = dictionary.Dictionary<int>(ValueKey.JewelCostMap);
		
		if(dictionary.IsContains(ValueKey.CoinCost)) {
			CoinCost = dictionary.Value<int> (ValueKey.CoinCost);
		}
		// A fresh map is built on every Initialize call, so earlier entries are discarded.
		JewelCostMap = new Dictionary<int,int>();
		foreach (KeyValuePair<string, int> pair in jewelCostMapRaw)
		{
			JewelCostMap.Add(int.Parse(pair.Key), pair.Value);
		}

		Depth = dictionary.Value<int> (ValueKey.Depth);
		Position = dictionary.Value<int> (ValueKey.Position);

		if(dictionary.IsContains(ValueKey.RequiredLevel)) {
			RequiredLevel = dictionary.Value<int> (ValueKey.RequiredLevel);
		}
		ContentName = dictionary.Value<string> (ValueKey.ContentName);
		ContentDescription = dictionary.Value<string> (ValueKey.ContentDescription);
	}

	/// <summary>
	/// 各タイプ毎に表示に使うスプライト名を決定する
	/// </summary>
	public void SetSpriteName()
	{
		switch(AttributeType)
		{
		case AttributeTypeEnum.START:
			SpriteName = "icon_road_start";
			break;

		case AttributeTypeEnum.DANCE:
			SpriteName = "icon_road_da";
			break;
		case AttributeTypeEnum.VOCAL:
			SpriteName = "icon_road_vo";
			break;
		case AttributeTypeEnum.PERF:
			SpriteName = "icon_road_pf";
			break;

		case AttributeTypeEnum.EVOLUTION:
			SpriteName = "icon_road_abilityrelease";
			break;
		case AttributeTypeEnum.DREFES_SKILL:
			SpriteName = "icon_road_liverelease";
			break;
		case AttributeTypeEnum.LESSON_SKILL:
			SpriteName = "icon_road_lessonrelease";
			break;
		case AttributeTypeEnum.STORY:
			SpriteName = "icon_road_storyrelease";
			break;
		case AttributeTypeEnum.COSTUME:
			SpriteName = "icon_road_costumerelease";
			break;
		case AttributeTypeEnum.BACKGROUND:
			SpriteName = "icon_road_background";
			break;
		case AttributeTypeEnum.VOICE:
			SpriteName = "icon_road_voice";
			break;
		}
		return;
	}

	/// <summary>
	/// 小さサイズのアイコンかどうか
	/// </summary>
	/// <returns>The small.</returns>
	public bool IsSmall()
	{
		switch(AttributeType)
		{
		case AttributeTypeEnum.DANCE:
		case AttributeTypeEnum.VOCAL:
		case AttributeTypeEnum.PERF:
			// Only DANCE, VOCAL and PERF nodes can be small, and only when they are not at
			// position 3 and have both children. For example, a VOCAL node at position 2 with
			// children 5 and 6 is small. The same node at position 3, or one with only Child1Id,
			// is not small.
			return (Position !=3 && (Child1Id.HasValue && Child2Id.HasValue));

		default:
			return false;
		}
	}

	/// <summary>
	/// パラメータをもつノードかどうか
	/// </summary>
	/// <returns>The parameter.</returns>
	public bool HasParameter()
	{
		// True for DANCE, VOCAL and PERF; every other type, including START, falls through and
		// returns false.
		switch(AttributeType)
		{
		case AttributeTypeEnum.DANCE:
		case AttributeTypeEnum.VOCAL:
		case AttributeTypeEnum.PERF:
			return true;
		}

		return false;
	}
}
