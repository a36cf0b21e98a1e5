/*
 * Fetches the rookie mission list from the server before the screen appears and hands it to the
 * list view. onWillAppear stores the response and reports completion only after it arrives, so
 * onAppear can pass the missions, the user's mission state and the asset dictionary straight to
 * missionListView.Initialize.
 */
using GameKit;
using UnityEngine;
using System;

/// <summary>
/// ルーキーミッション：ミッションリストコントローラ
/// </summary>
public class RookieMissionListController : AppPrefabController
{
    /// <summary>ルーキーミッション：ミッションリストコントローラープレハブへのパス</summary>
    public static string PrefabDirPath { get { return "Prefabs/RookieMission"; } }

    /// <summary>ルーキーミッション：ミッションリストコントローラープレハブ名</summary>
    public static string PrefabName { get { return "RookieMissionListController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    // ミッションリストビュー
    [SerializeField]
    private RookieMissionListView missionListView;

    // サーバーから受け取ったRookieMissionsListResponse
    private RookieMissionsListResponse response;

    public override void onWillAppear (ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        var request = new RookieMissionsListRequest();
        CommunicateServerOnWillAppear (request, (_response) =>
        {
            // onAppear reads this field without a null check, so it relies on the request
            // producing a RookieMissionsListResponse.
            response = _response as RookieMissionsListResponse;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear ()
    {
        // 取得後の描画処理
        missionListView.Initialize (response.RookieMissions, response.UserRookieMission, response.AssetDictionary);
    }
}
