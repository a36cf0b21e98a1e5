/*
 * Requests a character's voice list from /user/voices, optionally paged. The constructor fixes the
 * character id, Page may be set afterwards, CreateQueryDictionary turns both into text, and
 * VoicesListResponse receives the reply.
 */
using System.Collections.Generic;

/// <summary>
/// ボイスのリクエストクラス
/// </summary>
public class VoicesListRequest : ServerRequest
{
	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
		public static readonly string Page = "page";
	}

	private int characterId;
	/// <summary>
	/// Null means no page parameter; set it before the query is built.
	/// </summary>
	public int? Page { get; set; }

	/// <summary>
	/// constructor
	/// </summary>
	/// <param name="characterId">Character identifier.</param>
	public VoicesListRequest (int characterId) : 
		base ()
	{
		this.characterId = characterId;
	}

	/// <summary>
	/// リクエストパス
	/// </summary>
	public override string RequestPath {
		get{ return "/user/voices"; }
	}

	/// <summary>
	/// リクエストクエリ
	/// </summary>
	public override Dictionary<string, object> CreateQueryDictionary ()
	{

		var dic = new Dictionary<string, object> {
			{ ValueKey.CharacterId, this.characterId.ToString () },
		};
		// Example: character 8 with Page 3 gives character_id "8" and page "3"; with Page null
		// only character_id is sent.
		if (this.Page.HasValue) {
			dic.Add (ValueKey.Page, this.Page.Value.ToString ());
		}
		return dic;
	}
	/// <summary>
	/// 応答メッセージの作成
	/// </summary>
	public override ServerResponse CreateResponse ()
	{
		return new VoicesListResponse ();
	}
}
