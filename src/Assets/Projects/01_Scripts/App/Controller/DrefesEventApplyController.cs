/*
 * Shows the grades a player can apply for in one event, with a live-style footer, and sends the
 * join request for the chosen grade. onWillAppear fetches the grades, switches the preloaded asset
 * set to the pre-battle list, then loads the background texture. The transition completes only
 * after all three steps have called back. Each grade becomes a scroll item that calls back into
 * this controller. One callback opens a confirmation dialog whose confirm action is
 * ApplyDrefesEvent; the other opens the detail menu for that grade.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrefesEventApplyController : AppPrefabController 
{
	public class ParameterKey
	{
		public static readonly string DrefesEventId = "DrefesEventId";
	}
	public static string PrefabDirPath { get { return "Prefabs/DrefesEvent"; } }
	public static string PrefabName { get { return "DrefesEventApplyController"; } }
	protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMDrefes; } }

	[SerializeField]
	private ListScrollView scrollView = null;
	[SerializeField]
	private DrefesEventApplyEventGradeItem drefesEventGradeItemPrefab = null;
	/// <summary>
	/// Set once in onWillAppear and read by every later step, including the item callbacks.
	/// </summary>
	private DrefesEventGradesResponse response = null;
	private SsAnimationAsset liveSpeakerAnimationAsset;

	//-----------------------------------------------------
	// Controller base
	//-----------------------------------------------------
	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
	{
		int drefesEventId = controllerParameter.GetValue<int>(ParameterKey.DrefesEventId);

		var request = new DrefesEventGradesRequest(drefesEventId);
		CommunicateServerOnWillAppear(request, (ServerResponse _response) =>
		{
			response = _response as DrefesEventGradesResponse;

			GameKit.Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeBattle
				, preloadAssetMap =>
				{
          // The texture is set before completion, so the background is in place when the screen
          // appears.
          GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, _asset =>
          {
            SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
            // 完了
            completion(GameKit.ControllerTransitionStatus.Completed);
          });
				}
			, completion);

		}, completion);
	}
	public override void onAppear()
	{
    // A new speaker animation asset is created on each onAppear and handed to the footer view at
    // layer L9.
    liveSpeakerAnimationAsset = new SsAnimationAsset();
    liveSpeakerAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.LiveSpeaker);
    var footViewUIPrefab = this.AddView<LiveFooterView>(LiveFooterView.Prefab, LayerDefine.LayerDepth.UILayerL9);
    footViewUIPrefab.MessageLabel.text = AppLocalization.Dictionary.DrefesEventApplyFooterMessage;
    footViewUIPrefab.Initialize(liveSpeakerAnimationAsset, true);
		SetupScrollView ();
	}

	//-----------------------------------------------------
	// member functions
	//-----------------------------------------------------
	private void SetupScrollView()
	{
		List<UIWidget> drefesEventGradeWidgetArray = new List<UIWidget>();
		foreach(var drefesEventGrade in response.DrefesEventGrades)
		{
			// A grade is enabled only when its id appears in AvailableDrefesEventGradeIds; the
			// item gets both callbacks either way.
			bool enable = response.AvailableDrefesEventGradeIds.Contains(drefesEventGrade.Id);
			var item = GameKit.GameObjectUtil.CreateGameObject(drefesEventGradeItemPrefab.gameObject, this.gameObject).GetComponent<DrefesEventApplyEventGradeItem>();
			item.Initialize(drefesEventGrade, enable, ShowApplyConfirmView, SwitchDrefesEventDetailMenuController, response.AssetDictionary);
			drefesEventGradeWidgetArray.Add(item.GetComponent<UIWidget>());
		}

		scrollView.Initialize(drefesEventGradeWidgetArray);
	}

	public void ShowApplyConfirmView(DrefesEventGrade drefesEventGrade)
	{
		var confirmView = this.PresentModalView<DrefesEventApplyConfirmView>(DrefesEventApplyConfirmView.Prefab, true, true);
    confirmView.Initialize(response.DrefesEvent, drefesEventGrade, ApplyDrefesEvent, response.AssetDictionary);
	}

	public void SwitchDrefesEventDetailMenuController(DrefesEventGrade drefesEventGrade)
	{
		var parameter = this.CreateControllerParameterAddedReturnAction();
		// IDだけ渡して受け取り側で取得もできるが、通信が増えてしまうのでデータを渡し切る
		parameter[DrefesEventDetailMenuController.ParameterKey.DrefesEvent] = response.DrefesEvent;
		// Opens the detail menu on the point bonus tab for the chosen grade.
		parameter[DrefesEventDetailMenuController.ParameterKey.MenuType] = BonusMenu.MenuType.PointBonus;
		parameter[DrefesEventDetailMenuController.ParameterKey.DrefesEventGradeId] = drefesEventGrade.Id;

		AppApplication.SwitchController<DrefesEventDetailMenuController>(parameter);
	}

	public void ApplyDrefesEvent(DrefesEventGrade drefesEventGrade)
	{
    // Joining happens only inside the application period and only when the player has not joined
    // yet. Otherwise the call does nothing and shows no message.
    if(response.DrefesEvent.InApplicationPeriod == true && response.DrefesEventUser.Joined == false)
    {
      var request = new DrefesEventJoinRequest(response.DrefesEvent.Id, drefesEventGrade.Id);
      CommunicateServer(request, (ServerResponse _response) =>
      {
        // After a successful join, moves to the event detail screen with a new parameter that has
        // no return action.
        AppApplication.SwitchController<DrefesEventDetailController>(new GameKit.ControllerParameter () {
          { DrefesEventDetailController.ParameterKey.DrefesEventId, response.DrefesEvent.Id }
        });
      });
    }
	}
}
