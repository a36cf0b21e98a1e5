using System.Collections.Generic;

/// <summary>
/// サーバー上のユーザデータをクライアントへ通知するリクエスト
/// </summary>
public class UserReloadRequest : ServerRequest
{

	/// <summary>
	/// Empty because this request sends no parameters.
	/// </summary>
	private class ValueKey {
	}

	/// <summary>
	/// ユーザデータ再読み込みのリクエスト
	/// </summary>
	public UserReloadRequest(){
	}

	/// <summary>
	/// リクエストパス
	/// </summary>
	public override string RequestPath{
		get{ return "/user_reload"; }
	}

	/// <summary>
	/// リクエストクエリ
	/// </summary>
	public override Dictionary<string, object> CreateQueryDictionary(){
		// Null query means no parameters are sent.
		return null;
	}

	/// <summary>
	/// 応答メッセージの作成
	/// </summary>
	public override ServerResponse CreateResponse(){
		// The response carries no fields of its own.
		return new EmptyResponse ();
	}
}
