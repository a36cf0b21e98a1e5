/*
 * Follows the same record-to-properties pattern for a card entry tied to an announcement. Each key
 * in ValueKey is read into its typed property, the asset map is built as a nested entity, and
 * AfterInitialize runs at the end for subclasses.
 */
using System;
using System.Collections;
using GameKit;

public class EventAnnounceCardBase : IEntity
{
	protected class ValueKey
	{
		public static readonly string Id = "id";
		/// <summary>
		/// The key text is matched literally, so it must stay spelled exactly as the incoming data
		/// spells it.
		/// </summary>
		public static readonly string EventAnnouceId = "event_annouce_id";
		public static readonly string CardId = "card_id";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string CreatedAt = "created_at";
		public static readonly string UpdatedAt = "updated_at";
	}

	public int Id
	{
		get;
		set;
	}

	public int EventAnnouceId
	{
		get;
		set;
	}

	public int CardId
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
		EventAnnouceId = dictionary.Value<int>(ValueKey.EventAnnouceId);
		CardId = dictionary.Value<int>(ValueKey.CardId);
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
