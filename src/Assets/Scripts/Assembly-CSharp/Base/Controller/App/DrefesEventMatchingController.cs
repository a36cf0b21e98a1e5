/*
 * Runs the Drefes rival selection screen. onWillAppear first switches preloaded assets to the
 * before-battle set, then uses a rivals response passed in the parameters, or fetches one by event
 * id when none was passed. onAppear binds the unit, user and grade views, builds one scroll item
 * per rival and fills in the footer message. Tapping a rival opens the rival detail screen with
 * the same response, and that screen's back action hands the response back here so it is not
 * requested again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// ドレフェス対戦相手選択コントローラ
/// </summary>
public class DrefesEventRivalsController : AppPrefabController
{
    /// <summary>
    /// プレハブディレクトリパス
    /// </summary>
	public static string PrefabDirPath { get { return "Prefabs/DrefesEvent"; } }
	/// <summary>
    /// プレハブ名
    /// </summary>
	public static string PrefabName { get { return "DrefesEventRivalsController"; } }
	/// <summary>
    /// パラメータキー
    /// </summary>
	public class ParameterKey
	{
		public static readonly string DrefesEventId = "DrefesEventId";
		/// <summary>
		/// When this key carries a response, onWillAppear completes without contacting the server.
		/// </summary>
		public static readonly string DrefesEventRivalsResponse = "DrefesEventRivalsResponse";
	}

	/// <summary>
    /// 使用BGMアセットコード
    /// </summary>
	protected override string BGMAssetCode
	{ 
		get { return PreloadAssetCodes.BGMDrefes; }
	}

	/// <summary>
    /// スクロールビュー
    /// </summary>
	[SerializeField] private ListScrollView rivalScrollView = null;
	/// <summary>
    /// スクロールビュー要素テンプレート
    /// </summary>
	[SerializeField] private DrefesEventRivalScrollViewItem rivalScrollViewItemPrefab = null;
	/// <summary>
    /// ユニット表示ビューモデル
    /// </summary>
	[SerializeField] private UnitViewModel unitViewModel = null;
	/// <summary>
    /// ユーザー情報表示ビューモデル
    /// </summary>
	[SerializeField] private DrefesEventUserViewModel drefesEventUserViewModel = null;
	/// <summary>
    /// ランク表示ビューモデル
    /// </summary>
	[SerializeField] private DrefesEventGradeViewModel drefesEventGradeViewModel = null;
	/// <summary>
    /// ドレフェスイベント＆所属ユーザー情報レスポンス
    /// </summary>
	private DrefesEventRivalsResponse response { get; set; }
	/// <summary>
    /// 画面アニメーションアセット生成
    /// </summary>
	SsAnimationAsset liveSpeakerAnimationAsset { get; set; }

	/// <summary>
    /// 表示アニメーションが始まる前に呼ばれます
    /// </summary>
	/// <param name="controllerParameter">Controller parameter.</param>
	/// <param name="completion">Completion.</param>
	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
	{
		// The id is needed only when no response was passed and one has to be fetched.
		var drefesEventId = controllerParameter.GetValue<int>(ParameterKey.DrefesEventId);

		// completion is passed as the final argument alongside the callback, and the callback does
		// the rest of the setup once preloading has finished.
		GameKit.Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeBattle, (preloadAssetMap) => {
			this.response = controllerParameter.GetValue<DrefesEventRivalsResponse>(ParameterKey.DrefesEventRivalsResponse);

			// A null response means the screen was opened fresh rather than returned to from the
			// rival detail screen.
			if (this.response == null) 
			{
				var request = new DrefesEventRivalsRequest(drefesEventId);
				this.CommunicateServerOnWillAppear(request, _response => {
					this.response = _response as DrefesEventRivalsResponse;
					completion(GameKit.ControllerTransitionStatus.Completed);
				}, completion);
			}
			else
			{
				completion(GameKit.ControllerTransitionStatus.Completed);
			}
		}, completion);
	}

	/// <summary>
    /// 表示アニメーションが完了した時呼び出されます。
    /// </summary>
	public override void onAppear()
	{
		// ユニット表示ビューモデル
		this.unitViewModel.BindEntityToView(this.response.AssetDictionary, this.response.Unit);
		// ユーザー情報表示ビューモデル
		this.drefesEventUserViewModel.BindEntityToView(this.response.DrefesEventUser);
		// ランク表示ビューモデル
		this.drefesEventGradeViewModel.BindEntityToView(this.response.AssetDictionary, this.response.DrefesEventUser.DrefesEventGrade);
		
		// スクロールビューにライバル情報をセット
		this.SetupRivalScrollView();

		// フッター調整
		this.liveSpeakerAnimationAsset = new SsAnimationAsset();
		// The speaker animation asset is created before the footer view that it is handed to.
		this.liveSpeakerAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.LiveSpeaker);

		var footerView = this.AddView<LiveFooterView>(LiveFooterView.Prefab, LayerDefine.LayerDepth.UILayerL9);
		// The message starts empty and gets the free-battle line only when free battles remain.
		// For example, with 2 remaining the free-battle format is filled with 2 and the rivals
		// message follows it. With 0 remaining, only the rivals message is shown.
		var message = "" ;
		if(this.response.RemainingFreeBattleCount > 0)
		{
			message += string.Format(AppLocalization.Dictionary.DrefesLeagueFreeLpMessageFormat,this.response.RemainingFreeBattleCount);
		}
		message += AppLocalization.Dictionary.DrefesEventRivalsMessage;
 		footerView.MessageLabel.text = message;
		footerView.Initialize(this.liveSpeakerAnimationAsset, true);

		// The message is cleared after it is shown. The same response object comes back through
		// the detail screen's back action, so clearing it stops the dialog from reappearing.
		if( this.response.AppMessage != null)
		{
			this.ShowDialogView(this.response.AppMessage);
			this.response.AppMessage = null;
		}
	}
	
	/// <summary>
    /// ユニット変更ボタン押下
    /// </summary>
	public void OnClickChangeUnit()
	{
		// The back action passes only the event id, so on return the response is absent and is
		// fetched again.
		AppApplication.SwitchController<DrefesUnitController>(
			new GameKit.ControllerParameter()
            {
				BackKeyAction = () => AppApplication.SwitchController<DrefesEventRivalsController>(
					new GameKit.ControllerParameter() {
                		{DrefesEventRivalsController.ParameterKey.DrefesEventId, this.response.DrefesEvent.Id},
            		}
				)
			}
		);   

	}

	/// <summary>
    /// スクロールビューの初期化
    /// </summary>
	private void SetupRivalScrollView()
	{
		// One item is created per rival under this controller's GameObject. Their widgets are
		// collected in rival order for the scroll view.
		var rankWidgetList = new List<UIWidget>(){};
		foreach (var rivalDrefesEventUser in this.response.RivalDrefesEventUsers)
		{
			var rankObject = GameKit.GameObjectUtil.CreateGameObject(this.rivalScrollViewItemPrefab.gameObject, this.gameObject);
			var viewItem = rankObject.GetComponent<DrefesEventRivalScrollViewItem>();
			viewItem.Initialize(this.response.DrefesEventUser, rivalDrefesEventUser, this.response.StrongUserMatchingScoreRate, this.response.WeakUserMatchingScoreRate, this.response.AssetDictionary, 
				(_drefesUser) => 
				{
					// A null entry means an empty unit slot. In that case the user gets a dialog
					// instead of the detail screen.
					if (this.response.Unit.UserCards.Contains(null))
                    {
                        this.ShowDialogView(AppLocalization.Dictionary.DrefesUnitNotFullMessage);
                    }
                    else
                    {
						var parameter = new GameKit.ControllerParameter();
						// The detail screen reads this response and the chosen rival, and does not
						// send its own request for them.
						parameter.Add(DrefesEventRivalDetailController.ParameterKey.DrefesEventRivalsResponse, this.response);
						parameter.Add(DrefesEventRivalDetailController.ParameterKey.RivalDrefesEventUser, _drefesUser);
						parameter.Add(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true);
						// Going back passes the same response and skips the loading view, so this
						// screen shows again without a server round trip.
						parameter.BackKeyAction = () => {
							AppApplication.SwitchController<DrefesEventRivalsController>(
								new GameKit.ControllerParameter(){
									{DrefesEventRivalsController.ParameterKey.DrefesEventRivalsResponse, this.response},
									{AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true}
								},
								false,
								Loading.LoadingViewType.None
							);
						}; 
						AppApplication.SwitchController<DrefesEventRivalDetailController>(
							parameter,
							false,
							Loading.LoadingViewType.Mini
						);
                    }			
				}
			);
			rankWidgetList.Add(rankObject.gameObject.GetComponent<UIWidget>());
		}

		this.rivalScrollView.Initialize(rankWidgetList, null);
	}

	/// <summary>
    /// 対戦履歴ボタン押下
    /// </summary>
	public void OnClickHistoryButton()
	{
		// Fetches the battle history for this event and shows it in a modal once it arrives.
		var request = new DrefesEventHistoriesRequest(this.response.DrefesEvent.Id);
		this.CommunicateServer(
			request,
			(_response) => 
			{
				var response = _response as DrefesEventHistoriesResponse;
				var modalView = this.PresentModalView<DrefesEventBattleHistoryView>(DrefesEventBattleHistoryView.Prefab);

				modalView.Initialize(response.LeaderUserCard, response.DrefesEventBattleHistories, response.AssetDictionary);
			}
		);
	}

	/// <summary>
    /// ブーストボタン押下
    /// </summary>
	public void OnClickBonusButton()
	{
		// The bonus menu opens on the point bonus tab, with this user's grade id so that the bonus
		// requests use it.
		var parameter = this.CreateControllerParameterAddedReturnAction();
		parameter[DrefesEventDetailMenuController.ParameterKey.DrefesEvent] = this.response.DrefesEvent;
		parameter[DrefesEventDetailMenuController.ParameterKey.MenuType] = BonusMenu.MenuType.PointBonus;
		parameter[DrefesEventDetailMenuController.ParameterKey.DrefesEventGradeId] = this.response.DrefesEventUser.DrefesEventGrade.Id;
		AppApplication.SwitchController<DrefesEventDetailMenuController>(parameter);
	}
}
