/*
 * Drives a character's room screen, where the player picks a costume, background and BGM and saves
 * the choice. Before the screen appears, a two-step action chain first fetches the room data from
 * the server and initializes the three list views, then builds the Live2D character from that
 * response; the transition completes only after the second step. Once shown, the tab bar switches
 * between the list views, and each selection callback previews its change at once.
 * OnClickChangeButton sends the current selections back to the server and fires OnChangedRoom when
 * the request succeeds.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CharacterRoomController : AppPrefabController
{
    [SerializeField]
private Header  header;
[SerializeField]
private TabBar  tabBar;
[SerializeField]
private List<TabBarItem>  tabs;
[SerializeField]
private CostumeListView  costumeListView;
[SerializeField]
private BackgroundListView  backgroundListView;
[SerializeField]
private BgmListView  bgmListView;
[SerializeField]
private Live2DCharacterHelper  characterHelper;
[SerializeField]
private GlobalMenuButton  globalMenuButton;
[SerializeField]
private TabBarItem  backgroundTabBarItem;
[SerializeField]
private TabBarItem  bgmTabBarItem;

    /// <summary>
    /// Set in the first step of onWillAppear; every later method reads it, so none of them may run
    /// before that step has finished.
    /// </summary>
    private CharacterRoomTopResponse roomTopResponse;
    /// <summary>
    /// Asset dictionary from the same response, used for the Live2D model at start-up and for the
    /// background texture in onAppear.
    /// </summary>
    private Dictionary<string, Asset> assets;
    /// <summary>
    /// Written by ChangeMenuType and read only there within this class.
    /// </summary>
    private MenuType currentMenuType;
    /// <summary>
    /// Invoked only from the success callback of the update request in OnClickChangeButton; when
    /// left null, nothing is called.
    /// </summary>
    public Action OnChangedRoom;

    /// <summary>
    /// Keys a previous screen can set in the ControllerParameter to hide the global menu button,
    /// the background tab or the BGM tab.
    /// </summary>
    public class ParameterKey
    {
        public static readonly string IsHideGlobalMenuButton = "IsHideGlobalMenuButton";
        public static readonly string IsHideBackgroundTab = "IsHideBackgroundTab";
        public static readonly string IsHideBgmTab = "IsHideBgmTab";
    }

    /// <summary>
    /// The values double as indexes into tabs: the tab bar callback casts a tab's position to this
    /// enum, so the tabs list must be ordered Costume, Background, Bgm.
    /// </summary>
    private enum MenuType
    {
        Costume = 0,
        Background,
        Bgm
    }

    public static string PrefabDirPath { get { return "Prefabs/Character"; } }
    public static string PrefabName { get { return "CharacterRoomController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // 遷移元からパラメータを取得
        var characterId = controllerParameter.GetValue<int>(CharacterDetailController.ParameterKey.CharacterId);
        var isHideGlobalMenuButton = controllerParameter.GetValue<bool>(ParameterKey.IsHideGlobalMenuButton);
        var isHideBackgroundTab = controllerParameter.GetValue<bool>(ParameterKey.IsHideBackgroundTab);
        var isHideBgmTab = controllerParameter.GetValue<bool>(ParameterKey.IsHideBgmTab);

        // The chain runs the server fetch first and the Live2D setup second, because the second
        // step reads roomTopResponse and assets, which the first step sets.
        var actionChainManager = ActionChainManager.Create(gameObject);

        actionChainManager.Add(_completion =>
        {
            var request = new CharacterRoomTopRequest(characterId);
            // Besides the success callback, the transition's completion is handed to the server
            // call directly.
            CommunicateServerOnWillAppear(request, _response =>
            {
                roomTopResponse = _response as CharacterRoomTopResponse;
                assets = _response.AssetDictionary;

                costumeListView.Initialize(roomTopResponse, OnCostumeSelected);
                backgroundListView.Initialize(roomTopResponse.Background, roomTopResponse.BackgroundTimeType, OnBackgroundSelected);
                bgmListView.Initialize(roomTopResponse.Bgm, OnBgmSelected);

                // A true flag hides the element, and a false one shows it.
                UIUtil.TrySetActive(globalMenuButton, !isHideGlobalMenuButton);
                UIUtil.TrySetActive(backgroundTabBarItem, !isHideBackgroundTab);
                UIUtil.TrySetActive(bgmTabBarItem, !isHideBgmTab);
                // Moves the chain on to the Live2D step.
                _completion();
            }, completion);
        });

        actionChainManager.Add(() =>
        {
            var live2dMainMotions = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
            // Uses the costume currently stored in the response; the screen's transition is
            // reported complete only once the helper signals it is ready.
            characterHelper.Initialize(roomTopResponse.Character, roomTopResponse.Costume, roomTopResponse.Voices, assets, live2dMainMotions, () =>
            {
                completion(ControllerTransitionStatus.Completed);
            });
        });

        actionChainManager.Execute();
    }

    public override void onAppear()
    {
        header.SetParentTitle(SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(roomTopResponse.Character.Id));

        characterHelper.ShowCharacters();
        // The background shown is the texture of the list's selected background for its selected
        // time of day, looked up by asset code in the response's assets.
        UIUtil.TrySetTexture(backgroundTexture, assets, backgroundListView.Selected.TimeTypeTextureAssetCode(backgroundListView.TimeTypeSelected));

        // Starts with tab 0. The callback finds the clicked tab's position in tabs and treats that
        // position as the MenuType, so the second tab maps to Background (1).
        tabBar.Initialize(tabs, 0, (_tab, _completion) =>
        {
            for (var i = 0; i < tabs.Count; i++)
            {
                if (tabs[i] != _tab) { continue; }

                OnClickMenu((MenuType)i, _completion);
            }
        });
    }

    public override void PlayBGM()
    {
        // Plays the room's own BGM when the response carries one with a non-empty asset code;
        // otherwise it falls back to the base class's BGM.
        if (roomTopResponse.Bgm != null && !string.IsNullOrEmpty(roomTopResponse.Bgm.BgmAssetCode))
        {
            // 室内BGM再生
            CommonAudioPlayer.PlayBGM(roomTopResponse.Bgm.BgmAssetCode, 1f, true);
        }
        else
        {
            base.PlayBGM();
        }
    }

    private void OnClickMenu(MenuType menuType, Action<bool> completion)
    {
        // The target list view decides whether the switch may happen. The views are swapped only
        // on true, and the result is passed back to the tab bar either way.
        WillChangeMenuType(menuType, _result =>
        {
            if (_result == true)
            {
                ChangeMenuType(menuType);
            }

            completion(_result);
        });
    }

    private void WillChangeMenuType(MenuType menuType, Action<bool> completion)
    {
        switch (menuType)
        {
            case MenuType.Costume:
                costumeListView.WillShow(completion);
                break;
            case MenuType.Background:
                backgroundListView.WillShow(completion);
                break;
            case MenuType.Bgm:
                bgmListView.WillShow(completion);
                break;
        }
    }

    private void ChangeMenuType(MenuType menuType)
    {
        currentMenuType = menuType;

        // All three are hidden first, so only the chosen list is visible afterwards, whatever was
        // shown before.
        costumeListView.Hide();
        backgroundListView.Hide();
        bgmListView.Hide();
        var headerTitle = string.Empty;
        switch (currentMenuType)
        {
            case MenuType.Costume:
                headerTitle = AppLocalization.Dictionary.CharacterChangeCostume;
                costumeListView.Show();
                break;
            case MenuType.Background:
                headerTitle = AppLocalization.Dictionary.CharacterChangeBackground;
                backgroundListView.Show();
                break;
            case MenuType.Bgm:
                headerTitle = AppLocalization.Dictionary.CharacterChangeBgm;
                bgmListView.Show();
                break;
        }

        header.SetTitle(headerTitle);
    }

    private void OnBackgroundSelected(Asset asset, Action completion)
    {
        // The texture is loaded lazily from the asset and applied before the list view's
        // completion is called.
        asset.LazyGetMainAsset<Texture2D>(_texture =>
        {
            UIUtil.TrySetTexture(backgroundTexture, _texture);
            completion();
        });
    }

    private void OnCostumeSelected(Costume costume, Dictionary<string, Asset> _assets, Action completion)
    {
        var live2dMainMotions = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
        // Rebuilds the Live2D character with the chosen costume and with the assets handed over by
        // the costume list, not the ones from the room response.
        characterHelper.Initialize(roomTopResponse.Character, costume, roomTopResponse.Voices, _assets, live2dMainMotions, () =>
        {
            var voiceAssetCode = roomTopResponse.Character.VoiceAssetCodeDressed;
            Voice voice = null;
            // Finds the voice whose asset code matches the character's dressed-voice code; the
            // first match wins.
            foreach (var v in roomTopResponse.Voices)
            {
                if (v.AssetCode.Equals(voiceAssetCode))
                {
                    voice = v;
                    break;
                }
            }

            // ボイスがない場合は再生しない
            if (voice == null)
            {
                characterHelper.ShowCharacters();
            }
            else
            {
                characterHelper.Show();
                characterHelper.PlayVoice(voice);
            }

            completion(); // 処理終了通知
        });
    }

    private void OnBgmSelected(Bgm bgm, Action completion)
    {
        // Choosing the list's default BGM returns to the base BGM; any other track is played from
        // its own asset code.
        if (bgm.Id != bgmListView.DefaultBgm.Id)
        {
            // 室内BGM再生
            CommonAudioPlayer.PlayBGM(bgm.BgmAssetCode, 1f, true);
        }
        else
        {
            // 通常BGM再生
            base.PlayBGM();
        }

        completion();
    }

#region Button Event Handler

    public void OnClickChangeButton()
    {
        // Costume and background are always sent; the time of day and the BGM are added only when
        // they apply.
        CharacterRoomUpdateRequest request = new CharacterRoomUpdateRequest(roomTopResponse.Character.Id);
        request.CostumeId = costumeListView.Selected.Id;
        request.BackgroundId = backgroundListView.Selected.Id;
        // デフォルトから変わっていたら、時間帯を渡す
        if (backgroundListView.TimeTypeSelected != backgroundListView.Selected.DefaultTimeType)
        {
            request.BackgroundTimeType = backgroundListView.TimeTypeSelected;
        }

        if (null != bgmListView.Selected)
        {
            request.BgmId = bgmListView.Selected.Id;
        }

        // OnChangedRoom fires only from the success callback, and nothing here updates the locally
        // held response.
        CommunicateServer(request, _response =>
        {
            // リクエスト成功時にコールバック
            if(null != OnChangedRoom){
                OnChangedRoom();
            }
        });

    }

#endregion

}
