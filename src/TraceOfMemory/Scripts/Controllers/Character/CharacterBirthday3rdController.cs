/*
 * Shows a character's birthday screen. onWillAppear requests the birthday detail for the id in the
 * controller parameter, stores the response and initialises the Live2D character, and it reports
 * the transition complete only when that initialisation calls back. onAppear binds the material
 * counts and view model, adds a confetti effect, shows the character and plays a random voice; on
 * first access it plays a random motion and opens the rule modal instead, and the voice plays when
 * that modal closes. Every other method reads the stored response, so none may run before the
 * server callback has set it.
 */
using System;
using GameKit;
using UnityEngine;

public class CharacterBirthday3rdController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string CharacterBirthdayId = "CharacterBirthdayId";
    }

    public static string PrefabDirPath { get { return "Prefabs/Character"; } }
    public static string PrefabName { get { return "CharacterBirthday3rdController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    [SerializeField] CharacterBirthdayViewModel viewModel;
    [SerializeField] GKUILayer characterTapLayer;
    [SerializeField] Live2DCharacterHelper characterHelper;
    [SerializeField] GKUILayer screenEffectLayer;
    [SerializeField] ScreenEffectView screenEffectViewPrefab;
    [SerializeField] MaterialCountView materialCountView;
    [SerializeField] GreetingButton greetingButton;

    CharacterBirthday3rdDetailResponse response;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // The birthday id is the only parameter read; callers must put an int under this key.
        var characterBirthdayId = controllerParameter.GetValue<int>(ParameterKey.CharacterBirthdayId);
        var request = new CharacterBirthday3rdDetailRequest(characterBirthdayId);
        CommunicateServerOnWillAppear(request, (_response) =>
        {
            // An `as` cast gives null for any other response type, and the later response reads
            // would then fail.
            response = _response as CharacterBirthday3rdDetailResponse;

            var assetDictionary = response.AssetDictionary;

            // Live2Dの初期化
            var mainmotionAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
            // Completion is passed only inside the Live2D callback, so the screen does not finish
            // appearing until the character model has been set up.
            characterHelper.Initialize(response.CharacterBirthday.Character,
                                       response.CharacterBirthday.Costume,
                                       response.CharacterBirthday.Voices,
                                       assetDictionary,
                                       mainmotionAsset,
                                       () => { completion(ControllerTransitionStatus.Completed); });
        }, completion);
    }

    public override void onAppear()
    {
        UpdateView();
        var screenEffectView = GameObjectUtil.CreateGameObject(screenEffectViewPrefab.gameObject, gameObject).GetComponent<ScreenEffectView>();
        screenEffectView.SetEffect(ScreenEffectView.ScreenEffectKey.Story.Confetti,
                                   screenEffectLayer.LayerDepth,
                                   screenEffectLayer.LayerDepth);
        characterHelper.Show();

        // キャラクターをタップしたらボイスを再生する
        var listener = ComponentUtil.GetComponent<TouchEventListener>(characterTapLayer.gameObject);
        // Taps are ignored while a motion plays, so a voice never cuts into a running motion.
        listener.onClick += (_go, _pos) =>
        {
            if (!characterHelper.IsPlayingMotion())
            {
                PlayCharacterVoice();
            }
        };

        // On first access the motion plays at once, but the voice waits until the modal closes, so
        // it is not heard under the full-screen rule view.
        if (response.FirstAccess)
        {
            PlayCharacterMotion();

            // フルスクリーンのモーダルを出す
            var modalView = PresentModalView<CharacterBirthdayRuleView>(CharacterBirthdayRuleView.Prefab, isBackKeyClose:true);
            modalView.Initialize(response.CharacterBirthday, response.AssetDictionary);
            modalView.AddOnCloseDelegate((_layer) =>
            {
                PlayCharacterVoice();
            });
        }
        else
        {
            PlayCharacterVoice();
        }

        // The button is initialised with the greetable flag and also hidden when greeting is not
        // allowed; its texture is replaced only when the response names an asset code.
        greetingButton.Initialize(response.IsGreetable, OnClickGreetingButton);
        UIUtil.TrySetActive(greetingButton, response.IsGreetable);
        if (!string.IsNullOrEmpty(response.GreetingButtonAssetCode))
        {
            greetingButton.ChangeTexture(response.GreetingButtonAssetCode, response.AssetDictionary);
        }
    }

    /// <summary>
    /// An empty or null BgmAssetCode falls back to the base handling, for which this class supplies
    /// BGMMain; otherwise the response's track plays.
    /// </summary>
    public override void PlayBGM()
    {
        if (string.IsNullOrEmpty(response.BgmAssetCode))
        {
            base.PlayBGM();
        }
        else
        {
            CommonAudioPlayer.PlayBGM(response.BgmAssetCode);
        }
    }

    void UpdateView()
    {
        // "{0}" prints each material count as a bare number with no label or suffix.
        materialCountView.UpdateSprite(response.MaterialGroupKey,
                                       response.DisplayMaterialTypeIds,
                                       MaterialsMap.SpriteSizeType.Small);
        materialCountView.UpdateCount(response.UserCharacterBirthday.MaterialsMap,
                                      response.DisplayMaterialTypeIds, 
                                      "{0}");

        viewModel.BindEntityToView(response.AssetDictionary, response.CharacterBirthday);
    }

    void PlayCharacterMotion()
    {
        // Random.Range(int, int) excludes its upper bound, so with 3 voices the index is 0, 1 or
        // 2; Voices must not be empty.
        var randomNumber = UnityEngine.Random.Range(0, response.CharacterBirthday.Voices.Count);
        var voice = response.CharacterBirthday.Voices[randomNumber];
        characterHelper.PlaySpecificMotion(voice.Motion, voice.Comment);
    }

    void PlayCharacterVoice()
    {
        // Picks independently of PlayCharacterMotion, so the voice after the rule modal may differ
        // from the motion's voice.
        var randomNumber = UnityEngine.Random.Range(0, response.CharacterBirthday.Voices.Count);
        characterHelper.PlayVoice(response.CharacterBirthday.Voices[randomNumber]);
    }

    public void OnClickCharacterDetailButton()
    {
        // The parameter carries a return action, so the detail screen can come back here.
        var param = CreateControllerParameterAddedReturnAction();
        param.Add(CharacterDetailController.ParameterKey.CharacterId, response.CharacterBirthday.Character.Id);
        AppApplication.SwitchController<CharacterDetailController>(param);
    }

    public void OnClickTopicButton()
    {
        var param = CreateControllerParameterAddedReturnAction();
        param.Add(TopicDetailController.ParameterKey.TopicId, response.Topic.Id);
        AppApplication.SwitchController<TopicDetailController>(param);
    }

    public void OnClickRuleButton()
    {
        var modalView = PresentModalView<CharacterBirthdayRuleView>(CharacterBirthdayRuleView.Prefab, isBackKeyClose:true);
        modalView.Initialize(response.CharacterBirthday, response.AssetDictionary);
    }

    public void OnClickQuestButton()
    {
        // The lambda's `response` shadows the field, so the quest category is read through
        // this.response below.
        CommunicateServer(new QuestCurrentRequest(), Loading.LoadingViewType.Mini, (response) =>
        {
            // The current quest state picks the destination by controller name; a name matching
            // none of the four branches does nothing.
            if(response.AppControllerName == typeof(QuestCategoryListController).Name)
            {
                var param = CreateControllerParameterAddedReturnAction();
                var questCategory = new QuestCategory();
                questCategory.Id = this.response.Quest.CategoryId;
                param.Add(QuestListController.ParameterKey.QuestCategory, questCategory);
                AppApplication.SwitchController<QuestListController>(param);
            }
            else if(response.AppControllerName == typeof(QuestController).Name)
            {
                // A quest in progress goes to the prepare controller with the opening turned off.
                AppApplication.SwitchController<QuestPrepareController>(new ControllerParameter
                {
                    { QuestController.ParameterKey.ShowOpening, false },
                });
            }
            else if(response.AppControllerName == typeof(QuestBattleAreaController).Name)
            {
                AppApplication.SwitchController<QuestBattleAreaController>(null);
            }
            else if(response.AppControllerName == typeof(QuestResultController).Name)
            {
                AppApplication.SwitchController<QuestResultController>(null);
            }
        });
    }

    public void OnClickRoomButton()
    {
        var param = CreateControllerParameterAddedReturnAction();
        param.Add(CharacterBirthdayCakeRoomController.ParameterKey.CharacterBirthdayId, response.CharacterBirthday.Id);
        AppApplication.SwitchController<CharacterBirthdayCakeRoomController>(param);
    }

    public void OnClickGreetingButton()
    {
        // Unlike the other buttons, this switch adds no return action, runs without a transition
        // animation and uses the mini loading view.
        AppApplication.SwitchController<GreetingController>(new ControllerParameter
        {
            { GreetingController.ParameterKey.IsBirthday, true },
            { GreetingController.ParameterKey.CharacterId, response.CharacterBirthday.CharacterId },
        }, isTransition:false, loadingType:Loading.LoadingViewType.Mini);
    }
}
