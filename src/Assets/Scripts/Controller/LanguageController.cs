/*
 * Lets the player choose a display language. onWillAppear builds one list item per entry in
 * LanguageSettings.Languages, lays them out in a centered row, marks the current language as
 * selected and wires each item's click to move the selection. The choice stays in selectedLanguage
 * until OnClickUpdateButton applies it to LanguageSettings and sends its key to the server,
 * passing failed responses to an error handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;
/// <summary>
/// 初期言語選択コントローラ
/// </summary>
public class LanguageController : AppPrefabController
{
    /// <summary>
    /// パスの取得設定
    /// </summary>
    public static string PrefabDirPath { get { return "Prefabs/Menu"; } }

    /// <summary>
    /// プレハブ名
    /// </summary>
    public static string PrefabName { get { return "LanguageController"; } }

    [SerializeField]
    private LanguageListItem languageListItemPrefab;
    [SerializeField]
    private GameObject lauguageListViewGameObject;

    /// <summary>
    /// Selection state shared by the click delegates. selectedLanguageListItem is set only when the
    /// current language equals one of the listed entries, and every click deselects it before
    /// selecting the new item.
    /// </summary>
    private Language selectedLanguage = null;
    private LanguageListItem selectedLanguageListItem = null;
    public override void onWillAppear (GameKit.ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        selectedLanguage = LanguageSettings.Language;

        var languageListItems = new List<LanguageListItem>();
        int index = 0;
        foreach (var language in LanguageSettings.Languages)
        {
            LogUtil.DebugLog("language: " + language.Key);
            var languageListItem = GameObjectUtil.CreateGameObject(languageListItemPrefab.gameObject, lauguageListViewGameObject)
                                           .GetComponent<LanguageListItem>();
            // Items are 160 units apart and centered on x = 0; with 3 languages, x is -160, 0 and
            // 160.
            languageListItem.transform.localPosition = new Vector3(160 * index - 80 * (LanguageSettings.Languages.Count - 1), 80, 0);
            languageListItem.Language = language;
            if (languageListItem.Language == selectedLanguage)
            {
                selectedLanguageListItem = languageListItem;
                languageListItem.SetSelected(true);
            }
            else
            {
                languageListItem.SetSelected(false);
            }
            languageListItems.Add(languageListItem);
            ++index;
        }

        // Delegates are attached only after every item exists; each click deselects the previous
        // item, selects the clicked one and records its language.
        foreach (var languageListItem in languageListItems)
        {
            languageListItem.OnClick = delegate (LanguageListItem _item)
            {
                selectedLanguageListItem.SetSelected(false);
                _item.SetSelected(true);
                selectedLanguage = _item.Language;
                selectedLanguageListItem = _item;
            };
        }

        completion(ControllerTransitionStatus.Completed);
    }

    public override void onAppear ()
    {
        var footer = GKUILayerUI.Create<FooterView> (gameObject, FooterView.Prefab, 30, false);
        footer.Show ();
    }

    private AppErrorHandler languageControllerErrorHandler()
    {
        // A fresh handler tied to this controller is built each time a failed response has to be
        // handled.
        var errorHandler = new AppErrorHandler(this);
        errorHandler.OnFailure = (AppStatus.Code _appStatusCode) =>
        {
        };
        return errorHandler;
    }
    // 更新ボタン
    public void OnClickUpdateButton ()
    {
        // The local setting is applied before the request is sent and is kept whatever the server
        // answers; a failed response is only passed to the error handler.
        LanguageSettings.Language = selectedLanguage;
        var request = new LocaleUpdateRequest(selectedLanguage.Key);

        // サーバーにリクエスト送信
        ServerCommunicator.Load (request, (_response) =>
        {
            if (_response.IsSuccess) {
                // 成功処理
                return;
            }
            // 失敗処理
            languageControllerErrorHandler().Handle(_response);
            return;
        });
    }

    public void OnClickCloseButton ()
    {
    }
}
