/*
 * Maps a distance-bonus listing response onto typed properties. AfterInitialize reads each key
 * named in the nested ValueKey table. It turns nested objects into CollaboEvent, CollaboEventUser
 * and ReceivedPointBonusMap entities, the bonuses array into a list of PointBonus, and numbers and
 * text into plain values through Value. All setters are private, so the values stay fixed once
 * AfterInitialize has run. The first six fields use the same keys as the receive-all response, and
 * this one adds three paging fields.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventYowapedaDistanceBonusesResponse : ServerResponse
{
	public CollaboEvent CollaboEvent { get; private set; }
	public CollaboEventUser CollaboEventUser { get; private set; }
	public int CyclingDistance { get; private set; }
	public int ReceivableBonusCount { get; private set; }
	public List<PointBonus> Bonuses { get; private set; }
	public ReceivedPointBonusMap ReceivedBonusMap { get; private set; }
	/// <summary>
	/// Page and TotalPageCount are copied as sent, with no range check, so a caller paging through
	/// bonuses compares them itself.
	/// </summary>
	public int Page { get; private set; }
	public int TotalPageCount { get; private set; }
	public string PageTitle { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		this.CyclingDistance = dictionary.Value<int>(ValueKey.CyclingDistance);
		this.ReceivableBonusCount = dictionary.Value<int>(ValueKey.ReceivableBonusCount);
		this.Bonuses = dictionary.ConvertToEntityList<PointBonus>(ValueKey.Bonuses);
		this.ReceivedBonusMap = dictionary.ConvertToEntity<ReceivedPointBonusMap>(ValueKey.ReceivedBonusMap);
		this.Page = dictionary.Value<int>(ValueKey.Page);
		this.TotalPageCount = dictionary.Value<int>(ValueKey.TotalPageCount);
		this.PageTitle = dictionary.Value<string>(ValueKey.PageTitle);
	}

	/// <summary>
	/// Each string is the exact wire key, and changing one makes its property read a different
	/// field.
	/// </summary>
	private class ValueKey
	{
		public static readonly string CollaboEvent = "collabo_event";
		public static readonly string CollaboEventUser = "collabo_event_user";
		public static readonly string CyclingDistance = "cycling_distance";
		public static readonly string ReceivableBonusCount = "receivable_bonus_count";
		public static readonly string Bonuses = "bonuses";
		public static readonly string ReceivedBonusMap = "received_bonus_map";
		public static readonly string Page = "page";
		public static readonly string TotalPageCount = "total_page_count";
		public static readonly string PageTitle = "page_title";
	}
}
