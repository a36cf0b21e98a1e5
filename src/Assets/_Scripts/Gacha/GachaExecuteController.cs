/*
 * Runs a gacha draw's animation and then moves to the matching result screen. onWillAppear builds
 * a tutorial choice request or a gacha result request from the parameters. If the response carries
 * both an app message and a controller name, it shows a switch dialog and fails the transition.
 * Otherwise it stores the results and computes an expected rarity per card, and Initialize loads
 * the gacha preload assets, sets up five animation scenes and completes. onAppear stops the BGM
 * and chains scenes 1, 2 and 3, then scenes 4 and 5 once per card, then GoResultScene, which the
 * skip button can also call early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GachaExecuteController : AppPrefabController {

    public static string PrefabDirPath {
        get {
            return "Prefabs/Gacha";
        }
    }

    public static string PrefabName {
        get {
            return "GachaExecuteController";
        }
    }

    /// <summary>
    /// Keys read by onWillAppear; the Unit key is the type name of Unit.
    /// </summary>
    public class ParameterKey {
        public static readonly string Gacha = "Gacha";
        public static readonly string ExecutionCount = "ExecutionCount";
        public static readonly string UseTicketId = "UseTicketId";
        public static readonly string ExecutionType = "ExecutionType";
        public static readonly string CharacterId = "CharacterId";
        public static readonly string CardId = "CardId";
        public static readonly string GachaGroupId = "GachaGroupId";
        public static readonly string Unit = typeof(Unit).Name;
        public static readonly string ReferenceControllerName = "ReferenceControllerName";
    }

    /// <summary>
    /// Normal shows the skip button and goes to GachaResultController; Tutorial sends a tutorial
    /// choice request; Tutorial and Tutorial2 both go to the tutorial result, with IsSrGacha true
    /// and false respectively.
    /// </summary>
    public enum ExecutionType {
        Normal,
        Tutorial,
        Tutorial2
    }

    [SerializeField]
    private GachaScene1 gachaScene1;
    [SerializeField]
    private GachaScene2 gachaScene2;
    [SerializeField]
    private GachaScene3 gachaScene3;
    [SerializeField]
    private GachaScene4 gachaScene4;
    [SerializeField]
    private GachaScene5 gachaScene5;
    [SerializeField]
    private UIButton skipButton;

    private int executionCount;
    private int useTicketId;
    private ExecutionType executionType;
    private int characterId;
    private int cardId;
    private int gachaGroupId;
    private Unit unit;
    private Gacha gacha;
    private string referenceControllerName;

    private List<UserCard> userCards;
    /// <summary>
    /// Parallel to userCards: entry i is the rarity animated for card i.
    /// </summary>
    private List<Card.RareType> expectedRareTypes;
    private Dictionary<string, Asset> assetDictionary;
    private GachaAnimationType animationType;
    private Background background;

    /// <summary>
    /// These values are used only to forward to GachaResultController for a Normal draw.
    /// </summary>
    private int? nextAnnounceRareTypeId;
    private bool retryAvailable;
    private Present electionTicket;
    /// <summary>
    /// Keyed by the UserCard objects from the same response; a card listed here is animated at its
    /// raised rarity id.
    /// </summary>
    private Dictionary<UserCard, int> raisedCardRareTypeIdMap;

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion) {
        gacha = controllerParameter.GetValue<Gacha>(GachaExecuteController.ParameterKey.Gacha);
        executionCount = controllerParameter.GetValue<int>(GachaExecuteController.ParameterKey.ExecutionCount);
        useTicketId = controllerParameter.GetValue<int>(GachaExecuteController.ParameterKey.UseTicketId);
        executionType = controllerParameter.GetValue<ExecutionType>(GachaExecuteController.ParameterKey.ExecutionType);
        characterId = controllerParameter.GetValue<int>(GachaExecuteController.ParameterKey.CharacterId);
        cardId = controllerParameter.GetValue<int>(GachaExecuteController.ParameterKey.CardId);
        unit = controllerParameter.GetValue<Unit>(GachaExecuteController.ParameterKey.Unit);
        referenceControllerName = controllerParameter.GetValue<string>(GachaExecuteController.ParameterKey.ReferenceControllerName);
        gachaGroupId = controllerParameter.GetValue<int>(GachaExecuteController.ParameterKey.GachaGroupId);

        ServerRequest rq;
        // The tutorial request carries a unit id only when a unit was passed.
        if (executionType == ExecutionType.Tutorial) {
            if (unit == null) {
                rq = new TutorialGachaChoiceRequest();
            } else {
                rq = new TutorialGachaChoiceRequest(unit.Id);
            }
        } else {
            // A character-selectable gacha sends the character id with card id 0 and no ticket;
            // otherwise it sends the card id and ticket id with character id 0.
            if (gacha.CharacterSelectable) {
                rq = new GachaResultRequest(gacha.Id, executionCount, characterId, 0, gachaGroupId, referenceControllerName, gacha.TimeLimit, 0);
            } else {
                int _cardId = cardId;
                rq = new GachaResultRequest(gacha.Id, executionCount, 0, _cardId, gachaGroupId, referenceControllerName, gacha.TimeLimit, useTicketId);
            }
        }

        CommunicateServerOnWillAppear(rq, (_response) => {
            GachaResultResponse response = _response as GachaResultResponse;

            // Both a message and a target controller must be present for the dialog path.
            if (!String.IsNullOrEmpty(response.AppMessage) && !String.IsNullOrEmpty(response.AppControllerName)) {
                Loading.SharedInstance.Hide();
                var view = AppApplication.RootController.PresentModalView<SwitchControllerConfirmDialogView>(SwitchControllerConfirmDialogView.Prefab, LayerDefine.LayerDepth.AlertDialogLayer, true, true);
                var parameter = new GameKit.ControllerParameter(response.AppControllerParams);
                // Back goes to the group detail when gachaGroupId is set, or to the gacha list
                // when it is 0, passing the gacha id either way.
                parameter.BackKeyAction = () => {
                    var param = new GameKit.ControllerParameter();
                    param.Add(GachaListController.ParameterKey.GachaId, gacha.Id);
                    if (gachaGroupId == 0) {
                        AppApplication.SwitchController<GachaListController>(param);
                    } else {
                        param.Add(GachaGroupDetailController.ParameterKey.GachaGroupId, gachaGroupId);
                        AppApplication.SwitchController<GachaGroupDetailController>(param);
                    }
                };
                view.Initialize(response.AppMessage, response.AppControllerLabel, response.AppControllerName, parameter);
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Alert);
                // Failed keeps this controller from appearing; the dialog takes over.
                completion(GameKit.ControllerTransitionStatus.Failed);
            } else {
                gacha = response.Gacha;
                userCards = response.UserCards;
                assetDictionary = response.AssetDictionary;
                nextAnnounceRareTypeId = response.NextAnnounceRareTypeId;
                retryAvailable = response.RetryAvailable;
                electionTicket = response.ElectionTicket;
                raisedCardRareTypeIdMap = response.RaisedCardRareTypeIdMap;

                // For example, three cards whose second is raised to id 5 give [first's rarity, 5,
                // third's rarity].
                expectedRareTypes = new List<Card.RareType>();
                foreach (var userCard in userCards) {   //計算用の回数だけ回してレアリティを格納していきます
                    if (raisedCardRareTypeIdMap.ContainsKey(userCard)) {   //昇格案件があった場合
                        expectedRareTypes.Add((Card.RareType)raisedCardRareTypeIdMap[userCard]);
                    } else {  //昇格案件がなかった場合はもとのレアリティ
                        expectedRareTypes.Add(userCard.RareType);
                    }
                }

                Initialize(completion);
            }
        }, completion);
    }

    public override void onAppear() {
        //ガチャ結果が表示されたときは戻る処理など通さないのでこれでよい。(これがないと、戻った回数分再生してしまう)
        ClearTransitionHistory();

        //BGMはガチャ演出が終わるまで止めておく
        CommonAudioPlayer.StopBGM();

        ShowGachaAnimation();
    }

    private void Initialize(Action<GameKit.IControllerTransitionStatus> completion) {
        // Each of the five scene assets is read from the preload map by a fixed code, so each code
        // must be present.
        GameKit.Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.Gacha, (Dictionary<string, Asset> _assetMap) => {
            var scene1SsAsset = new SsAnimationAsset();
            scene1SsAsset.Initialize(_assetMap[PreloadAssetCodes.AnimationGachaScene1]);
            var scene2SsAsset = new SsAnimationAsset();
            scene2SsAsset.Initialize(_assetMap[PreloadAssetCodes.AnimationGachaScene2]);
            var scene3SsAsset = new SsAnimationAsset();
            scene3SsAsset.Initialize(_assetMap[PreloadAssetCodes.AnimationGachaScene3]);
            var scene4SsAsset = new SsAnimationAsset();
            scene4SsAsset.Initialize(_assetMap[PreloadAssetCodes.AnimationGachaScene4]);
            var scene5SsAsset = new SsAnimationAsset();
            scene5SsAsset.Initialize(_assetMap[PreloadAssetCodes.AnimationGachaScene5]);

            // animationType must be set before scenes 1, 2 and 5 are initialized, since they take
            // it.
            animationType = GetAnimationType();
            gachaScene1.Initialize(animationType, scene1SsAsset);
            gachaScene2.Initialize(animationType, scene2SsAsset);
            gachaScene3.Initialize(scene3SsAsset, expectedRareTypes);
            gachaScene4.Initialize(scene4SsAsset, userCards, expectedRareTypes, assetDictionary);
            gachaScene5.Initialize(animationType, scene5SsAsset, userCards, assetDictionary, _assetMap[PreloadAssetCodes.FontCometStdB]);

            completion(GameKit.ControllerTransitionStatus.Completed);
        }, completion);
    }

    /// <summary>
    /// A paid gacha with any expected rarity whose numeric value is 5 or more gets Special, so a
    /// paid draw of [3, 4, 5] is Special; any other paid draw gets Paid, and free draws get Normal.
    /// </summary>
    private GachaAnimationType GetAnimationType() {
        if (gacha.Paid) {
            if (expectedRareTypes.Exists((Card.RareType rareType) => { return (int)rareType >= 5; })) {
                return GachaAnimationType.Special;
            }

            return GachaAnimationType.Paid;
        }

        return GachaAnimationType.Normal;
    }

    private void ShowGachaAnimation() {
        gachaScene1.Play(() => {
            if (executionType == ExecutionType.Normal) {
                // The skip button appears only for Normal draws, and only after scene 1 finishes.
                skipButton.gameObject.SetActive(true);
            }
            gachaScene2.Play(() => {
                gachaScene3.Play(() => {
                    ShowGachaUserCardAnimation(0);
                });
            });
        });
    }

    /// <summary>
    /// Recurses through the cards, playing scene 4 then scene 5 for each; index 0 is read first, so
    /// at least one card is expected.
    /// </summary>
    private void ShowGachaUserCardAnimation(int index) {
        gachaScene4.Play(userCards[index], expectedRareTypes[index], () => {
            gachaScene5.Play(index, () => {
                if (index + 1 < userCards.Count) {
                    ShowGachaUserCardAnimation(index + 1);
                } else {
                    GoResultScene();
                }
            });
        });
    }

    private void GoResultScene() {
        // The voice layer is stopped first, so a card voice does not carry into the result screen
        // when skipping.
        GameKit.Service<AudioPlayService>.SharedInstance.Stop(AudioPlayService.AudioLayerType.Voice);
        GameKit.ControllerParameter parameter = new GameKit.ControllerParameter();

        switch (executionType) {
            case ExecutionType.Normal:
                parameter.Add(GachaResultController.ParameterKey.Gacha, gacha);
                parameter.Add(GachaResultController.ParameterKey.ExecutionCount, executionCount);
                parameter.Add(GachaResultController.ParameterKey.CharacterId, characterId);
                parameter.Add(GachaResultController.ParameterKey.GachaGroupId, gachaGroupId);
                parameter.Add(GachaResultController.ParameterKey.UserCards, userCards);
                parameter.Add(GachaResultController.ParameterKey.Assets, assetDictionary);
                parameter.Add(GachaResultController.ParameterKey.NextAnnounceRareTypeId, nextAnnounceRareTypeId);
                parameter.Add(GachaResultController.ParameterKey.RetryAvailable, retryAvailable);
                parameter.Add(GachaResultController.ParameterKey.ElectionTicket, electionTicket);
                parameter.Add(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true);
                //やはりBGMを止めてしまうと、ズルしてすぐに移動するとその間BGMが再生できずにイヤだ。
                
                AppApplication.SwitchController<GachaResultController>(parameter);
                // Each case switches controller; the tutorial cases differ only in IsSrGacha.
                break;

            case ExecutionType.Tutorial:
                parameter.Add(TutorialGachaResultController.ParameterKey.IsSrGacha, true);
                parameter.Add(TutorialGachaResultController.ParameterKey.UserCards, userCards);
                parameter.Add(TutorialGachaResultController.ParameterKey.Assets, assetDictionary);
                parameter.Add(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true);

                AppApplication.SwitchController<TutorialGachaResultController>(parameter);
                break;

            case ExecutionType.Tutorial2:
                parameter.Add(TutorialGachaResultController.ParameterKey.IsSrGacha, false);
                parameter.Add(TutorialGachaResultController.ParameterKey.UserCards, userCards);
                parameter.Add(TutorialGachaResultController.ParameterKey.Assets, assetDictionary);
                parameter.Add(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true);

                AppApplication.SwitchController<TutorialGachaResultController>(parameter);
                break;
        }
    }

    /// <summary>
    /// Skips the rest of the animation and goes straight to the result screen with the already
    /// fetched data.
    /// </summary>
    public void OnClickSkip() {
        GoResultScene();
    }
}
