/*
 * Turns a dictionary into a gacha group record. The member gacha ids arrive as a List<int>, the
 * card box type and the began/ended window as scalars, and the asset map as a nested entity.
 * AfterInitialize runs after every property is assigned, so subclasses can derive values from
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class GachaGroupBase : IEntity
{
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Name = "name";
		/// <summary>
		/// This key holds a list, so Initialize reads it with List rather than Value.
		/// </summary>
		public static readonly string GachaIds = "gacha_ids";
		public static readonly string CardBoxTypeId = "card_box_type_id";
		public static readonly string BeganAt = "began_at";
		public static readonly string EndedAt = "ended_at";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string CreatedAt = "created_at";
		public static readonly string UpdatedAt = "updated_at";
	}

	public int Id
	{
		get;
		set;
	}

	public string Name
	{
		get;
		set;
	}

	public List<int> GachaIds
	{
		get;
		set;
	}

	public int CardBoxTypeId
	{
		get;
		set;
	}

	public DateTime BeganAt
	{
		get;
		set;
	}

	public DateTime EndedAt
	{
		get;
		set;
	}

	public AssetCodeMap AssetCodeMap
	{
		get;
		set;
	}

	public DateTime CreatedAt
	{
		get;
		set;
	}

	public DateTime UpdatedAt
	{
		get;
		set;
	}

	public void Initialize(IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		GachaIds = dictionary.List<int>(ValueKey.GachaIds);
		CardBoxTypeId = dictionary.Value<int>(ValueKey.CardBoxTypeId);
		BeganAt = dictionary.Value<DateTime>(ValueKey.BeganAt);
		// Both ends of the window are stored as read, and no ordering between them is enforced
		// here.
		EndedAt = dictionary.Value<DateTime>(ValueKey.EndedAt);
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
