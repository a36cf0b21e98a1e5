using System.Collections.Generic;

/// <summary>
/// ユーザー名更新リクエスト
/// </summary>
public class UserNameSettingUpdateRequest : ServerRequest
{
	private class ValueKey {
		public static readonly string UserName = "user_name";
	}

	/// <summary>
	/// Sent unchanged; no trimming or length check is done here.
	/// </summary>
	private string userName;

	/// <summary>
	/// ユーザ名更新
	/// </summary>
	public UserNameSettingUpdateRequest(string userName){
		this.userName = userName;
	}

	/// <summary>
	/// リクエストパス
	/// </summary>
	public override string RequestPath{
		get{ return "/settings/name"; }
	}

	/// <summary>
	/// リクエストメソッドタイプ
	/// </summary>
	/// <value>The type of the method.</value>
	public override MethodType MethodType {
		// POST, because the name is stored on the server.
		get{ return global::MethodType.POST; }
	}

	/// <summary>
	/// リクエストクエリ
	/// </summary>
	public override Dictionary<string, object> CreateQueryDictionary(){
		// A null name is put into the dictionary as a null value.
		return new Dictionary<string, object>() {
			{ValueKey.UserName, this.userName}
		};
	}

	/// <summary>
	/// 応答メッセージの作成
	/// </summary>
	public override ServerResponse CreateResponse(){
		return new EmptyResponse();
	}
}
