/*
 * Carries one user's ticket state in an election, filled from a dictionary. Initialize reads six
 * identifiers and counters plus two timestamps with Value<T>, then calls AfterInitialize.
 */
using GameKit;

/// <summary>
/// Implements IEntity; subclasses extend loading by overriding AfterInitialize.
/// </summary>
public class ElectionUserBase : IEntity
{
	/// <summary>Valueのキー</summary>
	protected class ValueKey
	{
		/// <summary>user_id</summary>
		public static readonly string UserId = "user_id";

		/// <summary>election_id</summary>
		public static readonly string ElectionId = "election_id";

		/// <summary>ticket_count</summary>
		public static readonly string TicketCount = "ticket_count";

		/// <summary>used_ticket_count</summary>
		public static readonly string UsedTicketCount = "used_ticket_count";

		/// <summary>used_ap_stack</summary>
		public static readonly string UsedApStack = "used_ap_stack";

		/// <summary>used_lp_stack</summary>
		public static readonly string UsedLpStack = "used_lp_stack";

		/// <summary>updated_at</summary>
		public static readonly string UpdatedAt = "updated_at";

		/// <summary>created_at</summary>
		public static readonly string CreatedAt = "created_at";
	}

	/// <summary>デフォルトコンストラクタ</summary>
	public ElectionUserBase()
	{
	}

	/// <summary>user_id</summary>
	public string UserId { get; set; }

	/// <summary>election_id</summary>
	public int ElectionId { get; set; }

	/// <summary>ticket_count</summary>
	public int TicketCount { get; set; }

	/// <summary>used_ticket_count</summary>
	public int UsedTicketCount { get; set; }

	/// <summary>used_ap_stack</summary>
	public int UsedApStack { get; set; }

	/// <summary>used_lp_stack</summary>
	public int UsedLpStack { get; set; }

	/// <summary>updated_at</summary>
	public System.DateTime UpdatedAt { get; set; }

	/// <summary>created_at</summary>
	public System.DateTime CreatedAt { get; set; }

	/// <summary>初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		// All eight properties are reassigned per call. The record has no Id field and starts from
		// the string UserId and the integer ElectionId.
		UserId = dictionary.Value<string>(ValueKey.UserId);
		ElectionId = dictionary.Value<int>(ValueKey.ElectionId);
		// TicketCount and UsedTicketCount are separate reads, and no remaining-ticket value is
		// derived from them here, so a record with 10 and 4 simply holds both numbers.
		TicketCount = dictionary.Value<int>(ValueKey.TicketCount);
		UsedTicketCount = dictionary.Value<int>(ValueKey.UsedTicketCount);
		// UsedApStack and UsedLpStack are plain integers; this class does not combine them with
		// the exchange rates kept on ElectionBase.
		UsedApStack = dictionary.Value<int>(ValueKey.UsedApStack);
		UsedLpStack = dictionary.Value<int>(ValueKey.UsedLpStack);
		UpdatedAt = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
		// Called last, after every counter and timestamp is set.
		AfterInitialize(dictionary);
	}

	/// <summary>後続データの初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
}
