/*
 * Holds one election's master data read from a dictionary. Initialize copies ids, text, rule and
 * result links, two ticket exchange rates and four schedule timestamps with Value<T>. It reads the
 * candidate ids with List<int> and builds the asset code map as a nested entity through
 * EntityExtensions.ConvertToEntity. It then calls AfterInitialize, the empty hook that subclasses
 * override to load more data. No value is validated or derived here; each property holds what its
 * lookup returned.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Implements IEntity; the protected ValueKey strings let a subclass read the same keys in
/// AfterInitialize.
/// </summary>
public class ElectionBase : IEntity
{
	/// <summary>Valueのキー</summary>
	protected class ValueKey
	{
		/// <summary>id</summary>
		public static readonly string Id = "id";

		/// <summary>name</summary>
		public static readonly string Name = "name";

		/// <summary>description</summary>
		public static readonly string Description = "description";

		/// <summary>type_id</summary>
		public static readonly string TypeId = "type_id";

		/// <summary>candidate_ids</summary>
		public static readonly string CandidateIds = "candidate_ids";

		/// <summary>used_ap_ticket_exchange_rate</summary>
		public static readonly string UsedApTicketExchangeRate = "used_ap_ticket_exchange_rate";

		/// <summary>used_lp_ticket_exchange_rate</summary>
		public static readonly string UsedLpTicketExchangeRate = "used_lp_ticket_exchange_rate";

		/// <summary>rule_name</summary>
		public static readonly string RuleName = "rule_name";

		/// <summary>rule_url</summary>
		public static readonly string RuleUrl = "rule_url";

		/// <summary>middle_result_url</summary>
		public static readonly string MiddleResultUrl = "middle_result_url";

		/// <summary>began_at</summary>
		public static readonly string BeganAt = "began_at";

		/// <summary>ended_at</summary>
		public static readonly string EndedAt = "ended_at";

		/// <summary>middle_result_shown_at</summary>
		public static readonly string MiddleResultShownAt = "middle_result_shown_at";

		/// <summary>distribution_ticket_finished_at</summary>
		public static readonly string DistributionTicketFinishedAt = "distribution_ticket_finished_at";

		/// <summary>asset_code_map</summary>
		public static readonly string AssetCodeMap = "asset_code_map";

		/// <summary>created_at</summary>
		public static readonly string CreatedAt = "created_at";

		/// <summary>updated_at</summary>
		public static readonly string UpdatedAt = "updated_at";
	}

	/// <summary>デフォルトコンストラクタ</summary>
	public ElectionBase()
	{
	}

	/// <summary>id</summary>
	public int Id { get; set; }

	/// <summary>name</summary>
	public string Name { get; set; }

	/// <summary>description</summary>
	public string Description { get; set; }

	/// <summary>type_id</summary>
	public int TypeId { get; set; }

	/// <summary>candidate_ids</summary>
	public List<int> CandidateIds { get; set; }

	/// <summary>used_ap_ticket_exchange_rate</summary>
	public int UsedApTicketExchangeRate { get; set; }

	/// <summary>used_lp_ticket_exchange_rate</summary>
	public int UsedLpTicketExchangeRate { get; set; }

	/// <summary>rule_name</summary>
	public string RuleName { get; set; }

	/// <summary>rule_url</summary>
	public string RuleUrl { get; set; }

	/// <summary>middle_result_url</summary>
	public string MiddleResultUrl { get; set; }

	/// <summary>began_at</summary>
	public System.DateTime BeganAt { get; set; }

	/// <summary>ended_at</summary>
	public System.DateTime EndedAt { get; set; }

	/// <summary>middle_result_shown_at</summary>
	public System.DateTime MiddleResultShownAt { get; set; }

	/// <summary>distribution_ticket_finished_at</summary>
	public System.DateTime DistributionTicketFinishedAt { get; set; }

	/// <summary>asset_code_map</summary>
	public AssetCodeMap AssetCodeMap { get; set; }

	/// <summary>created_at</summary>
	public System.DateTime CreatedAt { get; set; }

	/// <summary>updated_at</summary>
	public System.DateTime UpdatedAt { get; set; }

	/// <summary>初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		// Every one of the seventeen properties is reassigned on each call, so reloading an
		// instance replaces its state entirely.
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		Description = dictionary.Value<string>(ValueKey.Description);
		TypeId = dictionary.Value<int>(ValueKey.TypeId);
		// CandidateIds is read with List<int>, the only list in this record.
		CandidateIds = dictionary.List<int>(ValueKey.CandidateIds);
		// The two exchange rates are stored as integers and are not applied within this class.
		UsedApTicketExchangeRate = dictionary.Value<int>(ValueKey.UsedApTicketExchangeRate);
		UsedLpTicketExchangeRate = dictionary.Value<int>(ValueKey.UsedLpTicketExchangeRate);
		// RuleName, RuleUrl and MiddleResultUrl are plain strings; the URLs are not parsed or
		// checked here.
		RuleName = dictionary.Value<string>(ValueKey.RuleName);
		RuleUrl = dictionary.Value<string>(ValueKey.RuleUrl);
		MiddleResultUrl = dictionary.Value<string>(ValueKey.MiddleResultUrl);
		// The four schedule timestamps are read independently, and this method does not compare
		// their relative order.
		BeganAt = dictionary.Value<System.DateTime>(ValueKey.BeganAt);
		EndedAt = dictionary.Value<System.DateTime>(ValueKey.EndedAt);
		MiddleResultShownAt = dictionary.Value<System.DateTime>(ValueKey.MiddleResultShownAt);
		DistributionTicketFinishedAt = dictionary.Value<System.DateTime>(ValueKey.DistributionTicketFinishedAt);
		// AssetCodeMap is built as its own entity from the value under asset_code_map, the same
		// way CostumeBase builds its map of that type.
		AssetCodeMap = EntityExtensions.ConvertToEntity<AssetCodeMap>(dictionary, ValueKey.AssetCodeMap);
		CreatedAt = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
		// Called after all seventeen assignments, so an override sees the converted AssetCodeMap
		// and the CandidateIds list.
		AfterInitialize(dictionary);
	}

	/// <summary>後続データの初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
}
