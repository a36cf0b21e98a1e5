/*
 * Turns raw status numbers and HTTP status codes into the app's Code enum. Integers are parsed
 * from their decimal text. HTTP codes go through a switch, and any value without a case, 503
 * included, ends as NetworkError.
 */
using System;
using System.Net;

/// <summary>
/// アプリケーションにおけるステータスを定義
/// サーバーからのレスポンスをわかりやすく扱うためにステータスを定義して使う
/// </summary>
public class AppStatus
{
	/// <summary>
	/// アプリケーションの状態を定義
	/// サーバの値と一致してるかに注意
	/// </summary>
	public enum Code
	{
		// 200 OK
		OK = 0,

		// 400
		Error = 1,

		// ユーザによるリクエストキャンセル
		Canceled = -2,

		///////////// 100x //////////////
		// メンテナンス
		Maintenance = 1000,

		// サーバーオフラインorネットワークオフライン
		NetworkError = 1001,

		//リクエスト時にタイムアウトになる
		RequestTimeOut = 1002,

		// アセットバンドルのダウンロードでタイムアウトになる
		AssetBundleTimeOut = 1003,

		// 未発見
		NotFound = 1004,

		// クライアントの更新が必要
		ClientUpdateRequired = 1005,

		// サーバエラー
		ServerError = 1006,

		///////////// 200x //////////////

		// その他のエラー「乱数」
		ReplaceController = 2000,

		// 不明なエラー
		UnknownError = 9000,
	}

	/// <summary>
	/// 数値からステータスコードを得る
	/// </summary>
	public static Code ConvertFromAppStatusCodeValue(int codeValue)
	{
		// Enum.Parse reads the number as text, so 1004 becomes NotFound. A numeric string with no
		// matching member still yields an undefined Code value rather than throwing.
		return (Code) Enum.Parse(typeof(Code), codeValue.ToString());
	}

	/// <summary>
	/// httpステータスコードからアプリケーションのステータスを得る
	/// </summary>
	public static Code ConvertFromHttpStatusCode(Nullable<HttpStatusCode> httpStatusCode)
	{
		if (!httpStatusCode.HasValue)
		{
			throw new ArgumentNullException ();
		}

		// 読みやすさのためにここでswitch文を使うのだ。
		if (httpStatusCode.HasValue)
		{
			switch (httpStatusCode.Value)
			{
			// 503 has no mapping of its own, so it leaves the switch and ends as NetworkError.
			case HttpStatusCode.ServiceUnavailable:
				break;
			// ここから下がオンラインのステータス
			case HttpStatusCode.OK:
				return Code.OK;
			case HttpStatusCode.RequestTimeout:
				return Code.RequestTimeOut;
			case HttpStatusCode.NotFound:
				return Code.NotFound;
			case HttpStatusCode.InternalServerError:
				return Code.ServerError;
			}
		}

		// 該当しなかったらオフラインかな？
		return Code.NetworkError;
	}
}
