/*
 * Tags error reports with a release stage chosen by build type. It then keeps report metadata
 * current through two event subscriptions: each completed controller replace sets the context to
 * the root controller's type name, and each received user adds the user's ID and the target frame
 * rate to the user tab. Each Initialize call adds the handlers again.
 */
using UnityEngine;
using GameKit;

/// <summary>
/// エラー通知サービスBugsnagの初期化処理を行うクラス
/// </summary>
public class AppBugsnag
{
	#region Public Methods

	/// <summary>
	/// 初期化処理
	/// Bugsnagの送信データに端末型番、OS情報、ユーザ情報を追加する.
	/// 追加すると、Bugsnag管理画面でフィルタリング、検索の対象になる。
	/// </summary>
	public static void Initialize()
	{
		// 利用環境のタグ
		if (Debug.isDebugBuild) 
		{
			Bugsnag.ReleaseStage = ReleaseStages.Development;
		}
		else
		{
			Bugsnag.ReleaseStage = ReleaseStages.Production;

		}
		// 現在のシステムコンテキストを毎回上書きする
		SingletonGameObject<PrefabControllerActivator>.SharedInstance.OnReplaceCompleted += ChangeContext;
		// ユーザー情報取得時に毎回上書きする
		Service<UserService>.SharedInstance.OnReceiveUser += RegisterUser;
	}

	/// <summary>
	/// ユーザ情報取得時に保存されていないとエラー通知データが送られてこないタブの項目を送信データに追加する
	/// </summary>
	/// <param name="user">ユーザ情報取得</param>
	public static void RegisterUser(User user)
	{
		Bugsnag.AddToTab("user", CustomKeys.ClientId, user.Id);
		// Frame rate is read when the user arrives, so a later frame-rate setting change shows up
		// only at the next user fetch.
		Bugsnag.AddToTab("user", CustomKeys.Fps, Application.targetFrameRate.ToString());
	}

	/// <summary>
	/// 現在のシステムコンテキストを上書きする
	/// </summary>
	public static void ChangeContext()
	{
		// Reads the type name of the activator's current root controller at the moment the replace
		// completes.
		string controllerName = SingletonGameObject<PrefabControllerActivator>.SharedInstance.CurrentRootController.GetType().Name;
		Bugsnag.Context = controllerName;
	}

	#endregion

	#region Properties

	public static class CustomKeys
	{
		// タブ追加形式でデータ送信したいがClientLibraryではサーバから返されたタブのみにデータを送信する実装なので、
		// Overall Application Response Timeなどのデフォルトタブに付与する
		public const string ClientId = "clientId";
		public const string Fps = "fps";
	}

	public static class ReleaseStages
	{
		public const string Development = "development";
		public const string Staging = "staging";
		public const string Production = "production";
	}

	#endregion

}
