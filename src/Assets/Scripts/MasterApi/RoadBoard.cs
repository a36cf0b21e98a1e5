/*
 * Board entity that, after base initialization, converts the list stored under the base class's
 * NodeList key into RoadNode objects.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

/**
 * マスデータ「road_boards」のEntityクラス。
 * roadで一番大きい概念に該当する。
 */
public class RoadBoard : RoadBase {

	/// <summary>
	/// ボードを構成するノードのリスト
	/// </summary>
	public List<RoadNode> NodeList { get; set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		NodeList = dictionary.ConvertToEntityList<RoadNode> (RoadBase.ValueKey.NodeList);
	}
}
