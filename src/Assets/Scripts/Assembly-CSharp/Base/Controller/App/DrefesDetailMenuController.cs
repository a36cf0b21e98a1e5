/*
 * Runs a three-tab screen for one Drefes event: point bonuses (たまブースト), ranking bonuses and the
 * ranking. onWillAppear reads the transition parameters, wires the view callbacks and fetches the
 * first tab's data. onAppear then calls UpdateView, which shows the panel matching menuType. Every
 * tab switch and page change goes through a Load method. Each Load method sends a request,
 * overwrites the shared drefesEvent, drefesEventUser and assetDictionary fields from the response,
 * re-initialises its view, sets menuType and calls UpdateView. The Receive methods update a single
 * item in place, and any failure reloads the affected list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using GameKit;

/// <summary>
/// ドレフェス詳細画面コントローラ
/// </summary>
public class DrefesEventDetailMenuController : AppPrefabController
{
    /// <summary>
    /// プレハブディレクトリパス
    /// </summary>
	public static string PrefabDirPath { get { return "Prefabs/DrefesEvent"; } }
	/// <summary>
    /// プレハブ名
    /// </summary>
	public static string PrefabName { get { return "DrefesEventDetailMenuController"; } }
	/// <summary>
    /// パラメータキー
    /// </summary>
	public class ParameterKey
	{
		public static readonly string DrefesEvent = "DrefesEvent";
		public static readonly string MenuType = "MenuType";
		/// <summary>
		/// Optional key. onWillAppear reads it only when present, so drefesEventGradeId otherwise
		/// stays null and null goes into the bonus requests.
		/// </summary>
		public static readonly string DrefesEventGradeId = "DrefesEventGradeId";
	}

	/// <summary>
    /// ドロップメニュー
    /// </summary>
	[SerializeField] private BonusMenu bonusMenu = null;
	/// <summary>
    /// ドレフェスイベント詳細表示ビューモデル
    /// </summary>
	[SerializeField] private DrefesEventViewModel drefesEventViewModel = null;
	/// <summary>
    /// ドレフェスユーザ詳細表示ビューモデル
    /// </summary>
	[SerializeField] private DrefesEventUserViewModel drefesEventUserViewModel = null;
	/// <summary>
    /// たまブーストビュー
    /// </summary>
	[SerializeField] private DrefesEventPointBonusView pointBonusView = null;
	/// <summary>
    /// ランキングブーストビュー
    /// </summary>
	[SerializeField] private DrefesEventRankingBonusView rankingBonusView = null;
	/// <summary>
    /// ランキングビュー
    /// </summary>
	[SerializeField] private RankingView rankingView = null;
	/// <summary>
    /// ランキング非表示メッセージ
    /// </summary>
	[SerializeField] private UILabel rankingRestrictedMessage = null;
	
	/// <summary>
    /// ヘッダーのイベント記録部分
    /// </summary>
	[SerializeField] private GameObject headerEventRecordBase = null;

	/// <summary>
    /// ヘッダーのランキング部分
    /// </summary>
	[SerializeField] private GameObject headerRankingLabelBase = null;

	// ドレフェスイベント
	private DrefesEvent drefesEvent { get; set; }
	// ドレフェスユーザ
	private DrefesEventUser drefesEventUser { get; set; }
	// アセット辞書
	private Dictionary<string, Asset> assetDictionary { get; set; }
	// ランキング対象ユーザリスト
	private List<DrefesEventUser> rankingEventUsers { get; set; }
	// 表示中のメニュータイプ
	private BonusMenu.MenuType menuType;
	// ドレフェスランキング等級ID
	private int? drefesEventGradeId { get; set; }

	/// <summary>
    /// 表示アニメーションが始まる前に呼ばれます
    /// </summary>
	/// <param name="controllerParameter">遷移パラメータ</param>
	/// <param name="completion">完了コールバック</param>
	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		// Before the first response arrives, only this event's Id is used, to build the request.
		// The field is then replaced by the event in the response.
		drefesEvent = controllerParameter.GetValue<DrefesEvent>(ParameterKey.DrefesEvent);
		menuType = controllerParameter.GetValue<BonusMenu.MenuType>(ParameterKey.MenuType);

		// The ContainsKey check keeps the grade id null when the caller did not supply one,
		// instead of reading a missing key.
		if (controllerParameter.ContainsKey(ParameterKey.DrefesEventGradeId))
			this.drefesEventGradeId = controllerParameter.GetValue<int>(ParameterKey.DrefesEventGradeId);

		// Each menu entry fetches fresh data from the server. The ranking entry always starts at
		// page 0 with no navigated rank.
		this.bonusMenu.Initialize(
			() => this.LoadPointBonusView(0),		// たまブーストビュー
			() => this.LoadRankingBonusView(),		// ランキングブーストビュー
			() => this.LoadRankingView(0, null)		// ランキングビュー
		);

		this.pointBonusView.ReceiveItem = this.ReceivePointBonus;
		this.pointBonusView.ReceiveAllItems = this.ReceiveAllPointBonuses;
		// Page navigation in the point bonus view calls back into LoadPointBonusView, so every
		// page change is fetched from the server.
		this.pointBonusView.ReloadPage = this.LoadPointBonusView;

		this.rankingBonusView.ReceiveItem = this.ReceiveRankingBonus;

		// Ranking pages are also refetched through LoadRankingView, with the page and navigated
		// rank supplied by the view.
		this.rankingView.ReloadPage = this.LoadRankingView;
		
		// Only RankingBonus loads ranking bonuses here. Every other menu type, Ranking included,
		// takes the else branch and requests point bonus page 0.
		if (this.menuType == BonusMenu.MenuType.RankingBonus)
		{
			var request = new DrefesEventRankingBonusesRequest(this.drefesEvent.Id, this.drefesEventGradeId);
			// completion is called with Completed only after the response has filled the fields
			// that UpdateView reads in onAppear.
			CommunicateServerOnWillAppear(
				request,
				_response => 
				{
					var response = _response as DrefesEventRankingBonusesResponse;
					this.drefesEvent = response.DrefesEvent;
					this.drefesEventUser = response.DrefesEventUser;
					this.assetDictionary = response.AssetDictionary;
					this.rankingBonusView.Initialize(
						this.drefesEvent,
						this.drefesEventUser.Rank,
						this.drefesEventUser.ReceivedRankingBonusMap,
						response.Bonuses,
						response.AssetDictionary
					);
					completion(ControllerTransitionStatus.Completed);
				},
				completion
			);
		}
		else
		{
			// The second argument is the page index, fixed at 0 for the first display.
			var request = new DrefesEventPointBonusesRequest(this.drefesEvent.Id, 0, this.drefesEventGradeId);
			CommunicateServerOnWillAppear(
				request,
				_response => 
				{
					var response = _response as DrefesEventPointBonusesResponse;
					this.drefesEvent = response.DrefesEvent;
					this.drefesEventUser = response.DrefesEventUser;
					this.assetDictionary = response.AssetDictionary;
					this.pointBonusView.Initialize(
						this.drefesEventUser.Point,
						this.drefesEventUser.ReceivedPointBonusMap,
						response.Bonuses,
						response.Page,
						response.TotalPageCount,
						response.ReceivablePointBonusCount,
						response.AssetDictionary
					);
					completion(ControllerTransitionStatus.Completed);
				},
				completion
			);
		}
	}

	/// <summary>
    /// 表示アニメーションが完了した時に呼び出されます
    /// </summary>
	public override void onAppear()
	{
		// By this point onWillAppear has completed with the fields loaded, so UpdateView can bind
		// them.
		this.UpdateView();
	}

	/// <summary>
	/// ビューを更新します。
	/// </summary>
	void UpdateView()
	{
		// ドロップダウンメニュー
		this.bonusMenu.ChangeFocus(this.menuType);

		// たまブーストビュー
		GameKit.UIUtil.TrySetActive(this.pointBonusView, this.menuType == BonusMenu.MenuType.PointBonus);

		// ランキングブーストビュー
		GameKit.UIUtil.TrySetActive(this.rankingBonusView, this.menuType == BonusMenu.MenuType.RankingBonus);

		// ランキング
		GameKit.UIUtil.TrySetActive(this.rankingView, this.menuType == BonusMenu.MenuType.Ranking);

		// ランキング非表示メッセージ
		GameKit.UIUtil.TrySetActive(this.rankingRestrictedMessage, false);

		// Both header parts and the restricted message are hidden first, and the branch below
		// turns some of them back on. For example, an event in its application period shows
		// neither header part and hides the ranking button. A ranking-restricted event shows the
		// record header plus the message. Any other event shows both header parts.
		GameKit.UIUtil.TrySetActive(this.headerEventRecordBase, false);

		GameKit.UIUtil.TrySetActive(this.headerRankingLabelBase, false);

		// ドレフェスイベント詳細表示ビューモデルを設定
		this.drefesEventViewModel.BindEntityToView(this.assetDictionary, this.drefesEvent);

		// ドレフェスユーザ詳細表示ビューモデルを設定
		this.drefesEventUserViewModel.BindEntityToView(this.assetDictionary, this.drefesEventUser);

		// ランキングメニューの表示設定
		if (this.drefesEvent.InApplicationPeriod)
			this.bonusMenu.HideRankingButton();
		else if (this.drefesEvent.RankingRestricted)
		{
			GameKit.UIUtil.TrySetActive(this.headerEventRecordBase, true);

			GameKit.UIUtil.TrySetActive(this.rankingRestrictedMessage, true);
		}
		else
		{
			GameKit.UIUtil.TrySetActive(this.headerEventRecordBase, true);

			GameKit.UIUtil.TrySetActive(this.headerRankingLabelBase, true);
		}
	}

	/// <summary>
	/// たまブーストビューをロードします。
	/// </summary>
	/// <param name="page">ページ数</param>
	public void LoadPointBonusView(int page)
	{
		// This serves as both the tab action (page 0) and the point view's ReloadPage callback, so
		// the request carries whatever page is asked for.
		var request = new DrefesEventPointBonusesRequest(this.drefesEvent.Id, page, this.drefesEventGradeId);
		CommunicateServer(
			request,
			_response =>
			{
				var response = _response as DrefesEventPointBonusesResponse;
				this.drefesEvent = response.DrefesEvent;
				this.drefesEventUser = response.DrefesEventUser;
				this.assetDictionary = response.AssetDictionary;
				this.pointBonusView.Initialize(
					this.drefesEventUser.Point,
					this.drefesEventUser.ReceivedPointBonusMap,
					response.Bonuses,
					response.Page,
					response.TotalPageCount,
					response.ReceivablePointBonusCount,
					response.AssetDictionary
				);
				// menuType changes only after a successful response, so a failed request leaves
				// the previous tab showing.
				this.menuType = BonusMenu.MenuType.PointBonus;
				this.UpdateView();
				// Called after the view is rebuilt, to release assets that the replaced list items
				// no longer reference.
				Resources.UnloadUnusedAssets();
			}
		);
	}

	/// <summary>
	/// たまブーストを受け取ります。
	/// </summary>
	/// <param name="item">ボーナスアイテム</param>
	public void ReceivePointBonus(PointBonusScrollViewItem item)
	{
		// The server is told which bonus to claim by that bonus's Point value.
		var request = new DrefesEventReceivePointBonusRequest(this.drefesEvent.Id, item.PointBonus.Point);
		// Both trailing callbacks reload the page the user is on. This resyncs the list with the
		// server when the claim does not succeed.
		CommunicateServer(
			request,
			Loading.LoadingViewType.Mini,
			_response =>
			{
				var response = _response as DrefesEventReceivePointBonusResponse;
				this.drefesEvent = response.DrefesEvent;
				this.drefesEventUser = response.DrefesEventUser;
				// Only this item is rebuilt. It uses the stored assetDictionary, because this
				// response's dictionary is never read.
				item.Initialize(
					this.drefesEventUser.Point,
					item.PointBonus,
					this.drefesEventUser.ReceivedPointBonusMap,
					this.assetDictionary
				);

				// Keeps the receive-all button in step with how many bonuses can still be claimed
				// after this one.
				this.pointBonusView.UpdateReceiveAllButton(response.ReceivablePointBonusCount);

				// ストーリー開放演出
				if (response.UnlockedStory != null)
				{
					// Shown only when the claim unlocked a story.
					var modalView = this.PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
					modalView.SetMainStory(response.UnlockedStory.Chapter, response.UnlockedStory);
					modalView.PlayAnimation();
				}
			},
			() => this.LoadPointBonusView(this.pointBonusView.CurrentPage),
			_resonse => this.LoadPointBonusView(this.pointBonusView.CurrentPage)
		);
	}

	/// <summary>
	/// すべてのたまブーストを受け取ります。
	/// </summary>
	/// <param name="page">ページ数</param>
	public void ReceiveAllPointBonuses(int page)
	{
		// The response is read as a full point-bonus page, so the whole list is rebuilt. menuType
		// and UpdateView are left alone because the point tab is already showing.
		var request = new DrefesEventReceiveAllPointBonusesRequest(this.drefesEvent.Id, page);
		CommunicateServer(
			request,
			Loading.LoadingViewType.Normal,
			_response =>
			{
				var response = _response as DrefesEventPointBonusesResponse;
				this.drefesEvent = response.DrefesEvent;
				this.drefesEventUser = response.DrefesEventUser;
				this.assetDictionary = response.AssetDictionary;
				this.pointBonusView.Initialize(
					this.drefesEventUser.Point,
					this.drefesEventUser.ReceivedPointBonusMap,
					response.Bonuses,
					response.Page,
					response.TotalPageCount,
					response.ReceivablePointBonusCount,
					response.AssetDictionary
				);
			},
			() => this.LoadPointBonusView(page),
			_resonse => this.LoadPointBonusView(page)
		);
	}

	/// <summary>
	/// ランキングブーストビューをロードします。
	/// </summary>
	public void LoadRankingBonusView()
	{
		// Also used to reload after a ranking bonus claim fails. The stored grade id goes with the
		// request.
		var request = new DrefesEventRankingBonusesRequest(this.drefesEvent.Id, this.drefesEventGradeId);
		CommunicateServer(
			request,
			_response =>
			{
				var response = _response as DrefesEventRankingBonusesResponse;
				this.drefesEvent = response.DrefesEvent;
				this.drefesEventUser = response.DrefesEventUser;
				this.assetDictionary = response.AssetDictionary;
				this.rankingBonusView.Initialize(
					this.drefesEvent,
					this.drefesEventUser.Rank,
					this.drefesEventUser.ReceivedRankingBonusMap,
					response.Bonuses,
					response.AssetDictionary
				);
				this.menuType = BonusMenu.MenuType.RankingBonus;
				this.UpdateView();
				// Frees assets left unreferenced after the ranking bonus list is rebuilt.
				Resources.UnloadUnusedAssets();
			}
		);
	}

	/// <summary>
	/// ランキングブーストを受け取ります。
	/// </summary>
	/// <param name="item">ランキングブーストアイテム</param>
	public void ReceiveRankingBonus(DrefesEventRankingBonusScrollViewItem item)
	{
		// Ranking bonuses are claimed by BonusId, unlike point bonuses, which are claimed by their
		// Point value.
		var request = new DrefesEventReceiveRankingBonusRequest(this.drefesEvent.Id, item.RankingBonus.BonusId);
		CommunicateServer(
			request,
			Loading.LoadingViewType.Mini,
			_response => 
			{
				var response = _response as DrefesEventReceiveRankingBonusResponse;
				this.drefesEvent = response.DrefesEvent;
				this.drefesEventUser = response.DrefesEventUser;
				// Rebuilds only the claimed item, using the event, rank and received map from this
				// response plus the stored assetDictionary.
				item.Initialize(
					this.drefesEvent,
					item.RankingBonus,
					this.drefesEventUser.Rank,
					this.drefesEventUser.ReceivedRankingBonusMap,
					this.assetDictionary
				);
			},
			() => this.LoadRankingBonusView(),
			_resonse => this.LoadRankingBonusView()
		);
	}

	/// <summary>
	/// ランキングビューをロードします。
	/// </summary>
	public void LoadRankingView(int page, int? navigatedRank)
	{
		// Unlike the bonus requests, this one carries no grade id. navigatedRank is forwarded
		// exactly as given, including null.
		var request = new DrefesEventRankingRequest(this.drefesEvent.Id, page, navigatedRank);
		CommunicateServer(
			request,
			_response => 
			{
				var response = _response as DrefesEventRankingResponse;
				this.drefesEvent = response.DrefesEvent;
				this.drefesEventUser = response.DrefesEventUser;
				this.assetDictionary = response.AssetDictionary;

				// Turns each event user from the response into a RankingUser with id, name, rank,
				// point and card icon, in the order the server sent them.
				var rankingUsers = new List<RankingUser>(){};
				foreach(var drefesEventUser in response.DrefesEventUsers) 
				{
					rankingUsers.Add(new RankingUser(
						drefesEventUser.User.Id,
						drefesEventUser.Name,
						drefesEventUser.Rank,
						drefesEventUser.Point,
						drefesEventUser.User.CardIconAssetCode
					));
				} 

				this.rankingView.Initialize(
					response.Page,
					response.TotalPageCount,
					response.NavigatedRank,
					response.NavigationRanks,
					response.AssetDictionary,
					rankingUsers
				);

				// The ranking tab becomes current only once its data has arrived.
				this.menuType = BonusMenu.MenuType.Ranking;
				this.UpdateView();
				Resources.UnloadUnusedAssets();
			}
		);
	}
}
