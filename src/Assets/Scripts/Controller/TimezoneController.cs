/*
 * Lets the player choose a time zone, following the same pattern as the language screen.
 * onWillAppear looks up the user's stored zone with TimezoneSettings.GetTimezone, creates one item
 * per TimezoneSettings.Timezones entry in a centered row and marks the match as selected. Clicks
 * move the selection held in selectedTimezone. OnClickUpdateButton applies that choice to
 * TimezoneSettings and sends its key to the server, passing failed responses to an error handler.
 */
using UnityEngine;
using GameKit;
using System;
using System.Collections.Generic;

/// <summary>
/// 時間帯選択コントローラ
/// </summary>
public class TimezoneController : AppPrefabController
{
    /// <summary>パスの取得設定</summary>
    public static string PrefabDirPath { get { return "Prefabs/Menu"; } }

    /// <summary>プレハブ名</summary>
    public static string PrefabName { get { return "TimezoneController"; } }

    [SerializeField]
    private TimezoneListItem timezoneListItemPrefab;
    [SerializeField]
    private GameObject timezoneListViewGameObject;

    /// <summary>
    /// selectedTimezoneListItem is set only when the user's zone equals one of the listed entries,
    /// and every click deselects it first.
    /// </summary>
    private Timezone selectedTimezone = null;
    private TimezoneListItem selectedTimezoneListItem = null;

    public override void onWillAppear (GameKit.ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        var user = Service<UserService>.SharedInstance.User;
        selectedTimezone = TimezoneSettings.GetTimezone (user.Timezone);

        var timezoneListItems = new List<TimezoneListItem> ();
        int index = 0;
        foreach (var timezone in TimezoneSettings.Timezones) {
            var timezoneListItem = GameObjectUtil.CreateGameObject (timezoneListItemPrefab.gameObject, timezoneListViewGameObject)
                                           .GetComponent<TimezoneListItem> ();
            // Spacing is 160 and the row is centered; with 4 zones, x is -240, -80, 80 and 240.
            timezoneListItem.transform.localPosition = new Vector3 (160 * index - 80 * (TimezoneSettings.Timezones.Count - 1), 80, 0);
            timezoneListItem.Timezone = timezone;
            if (timezoneListItem.Timezone == selectedTimezone) {
                selectedTimezoneListItem = timezoneListItem;
                timezoneListItem.SetSelected (true);
            }
            else
                timezoneListItem.SetSelected (false);
            timezoneListItems.Add (timezoneListItem);
            ++index;
        }

        foreach (var timezoneListItem in timezoneListItems) {
            // Each click deselects the previous item, selects the clicked one and records its
            // zone.
            timezoneListItem.OnClick = delegate (TimezoneListItem _item) {
                selectedTimezoneListItem.SetSelected (false);
                _item.SetSelected (true);
                selectedTimezone = _item.Timezone;
                selectedTimezoneListItem = _item;
            };
        }

        completion (ControllerTransitionStatus.Completed);
    }

    public override void onAppear ()
    {
        var footer = GKUILayerUI.Create<FooterView> (gameObject, FooterView.Prefab, 30, false);
        footer.Show ();
    }

    private AppErrorHandler timezoneControllerErrorHandler ()
    {
        // A new handler tied to this controller is built for each failed response.
        var errorHandler = new AppErrorHandler (this);
        errorHandler.OnFailure = (AppStatus.Code _appStatusCode) => {
        };
        return errorHandler;
    }
    // 更新ボタン
    public void OnClickUpdateButton ()
    {
        // The local setting changes before the request goes out and stays whatever the reply is;
        // only failures are routed to the error handler.
        TimezoneSettings.Timezone = selectedTimezone;
        var request = new TimezoneUpdateRequest (selectedTimezone.Key);

        // サーバーにリクエスト送信
        ServerCommunicator.Load (request, (_response) => {
            if (_response.IsSuccess) {
                // 成功処理
                return;
            }
            // 失敗処理
            timezoneControllerErrorHandler ().Handle (_response);
            return;
        });
    }

    public void OnClickCloseButton ()
    {
    }
}
