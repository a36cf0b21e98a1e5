/*
 * Reads the live list response into the page of lives, its pagination data and the user session,
 * each converted from its own key.
 */
using System.Collections.Generic;

/// <summary>
/// ライブ情報一覧を取得するAPIのレスポンス用API
/// </summary>
public class LiveListResponse : ServerResponse
{
	public List<Live> Lives { get; private set; }
	public Pagination Pagination { get; private set; }
	public UserSession UserSession { get; private set; }

	class ValueKey
	{
		public static readonly string Lives = "lives";
		public static readonly string LivePagination = "live_pagination";
		public static readonly string UserSession = "user_session";
	}

	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		// ライブ情報一覧の取得
		Lives = dictionary.ConvertToEntityList<Live>(ValueKey.Lives);

		// The pagination entity comes from "live_pagination", not a plain "pagination" key.
		Pagination = dictionary.ConvertToEntity<Pagination>(ValueKey.LivePagination);
		// ユーザーセッション情報の取得
		UserSession = dictionary.ConvertToEntity<UserSession>(ValueKey.UserSession);
	}
}
