/*
 * Runs the quest unit-editing screen on top of EditUnitsController. It supplies the pieces the
 * base class drives: the list request, how units and cards are built from the reply, the save
 * request and the per-card info update. onWillAppear reads the options and parameters, then waits
 * for a preloaded background texture before handing control to the base setup. A player who has
 * not passed the quest-unit checkpoint is led through a chained tutorial: auto-organize, save,
 * popups, then a switch to a quest detail screen. The stored server response is read again after
 * appearing and after each view update to push card special effects into the current panel.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using GameKit;
using UnityEngine;
using UniRx;

public class QuestUnitController : EditUnitsController {

    public static class ValueKey {
        public static readonly string SortOrderTypePrefKey = "QuestUnit::SortOrderType";
    }

    public class ParameterKey {
        public static readonly string ExcludedCharacterId = "ExcludedCharacterId";
        public static readonly string CurrentQuestId = "CurrentQuestId";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/Unit"; }
    }

    public static string PrefabName
    {
        get { return "QuestUnitController"; }
    }

    private int? excludedCharacterId;

    private int? currentQuestId;

    private Action backKeyAction;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // Tells the card-selection screen that it was opened from the quest unit screen.
        this.fromControllerType = UnitSelectCardController.FromControllerType.QuestUnit;
        
        additionalOrder = new List<string>
        {
            AppLocalization.Dictionary.CardSortLessonSkillOrder,
        };
        
        cardInfoDisplayTypes = new List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType>
        {
            CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Status,
            CardInfoDisplayTypeSwitcher.CardInfoDisplayType.IdolRoad,
            CardInfoDisplayTypeSwitcher.CardInfoDisplayType.LessonSkill,
            CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Unit,
        };
        
        // When no parameter object is given, the back action, the excluded character and the quest
        // id all stay null.
        if (controllerParameter != null) {
            backKeyAction = controllerParameter.BackKeyAction;
            if (controllerParameter.ContainsKey(ParameterKey.ExcludedCharacterId)) {
                excludedCharacterId = controllerParameter.GetValue<int>(ParameterKey.ExcludedCharacterId);
            }
            if (controllerParameter.ContainsKey(ParameterKey.CurrentQuestId)) {
                currentQuestId = controllerParameter.GetValue<int>(ParameterKey.CurrentQuestId);
            }
        }

        // base.onWillAppear runs only inside this asset callback, so the transition does not
        // complete until the background texture has been loaded and applied.
        Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background5, _asset => {
            this.SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());

            base.onWillAppear(controllerParameter, completion);
        });
    }

    public override void onAppear()
    {
        base.onAppear();

        // The tutorial runs only until its checkpoint is passed. Transition history is cleared
        // before the chain starts, and the chain ends by switching screens.
        if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.QuestUnit)) {
            ClearTransitionHistory();
            StartQuestUnitEditTutorial();
        }

        SetSpecialEffects();
    }

    protected override void UpdateView ()
    {
        base.UpdateView ();

        // Only when opened from a quest is the back key replaced. The earlier delegate is removed
        // before the new one is added, so repeated updates keep a single registration. The lambda
        // reads units.Selected.Type when it is pressed, so it passes the selection at that moment.
        if (currentQuestId != null) {
            Service<BackKeyService>.SharedInstance.RemoveControllerType(backKeyAction);
            backKeyAction = () => {
                AppApplication.SwitchController<QuestDetailController> (new ControllerParameter () {
                    { QuestDetailController.ParameterKey.QuestId, currentQuestId.Value },
                    { QuestDetailController.ParameterKey.SelectedUnitTypeId, units.Selected.Type },
                });
            };
            Service<BackKeyService>.SharedInstance.AddControllerType(backKeyAction);
        }

        SetSpecialEffects();
    }

    protected override void AddUnitSpecificParamsForUnitSelectCardController(
        ControllerParameter param)
    {
        // response is the base class's stored reply to CreateRequest, which here is a
        // QuestUnitListRequest. The special-effects map is forwarded to the card-selection screen.
        var quest_response = response as QuestUnitListResponse;
        param.Add(UnitSelectCardController.ParameterKey.CardIdSpecialEffectsMap,
            quest_response.CardIdSpecialEffectsMap);
    }

    protected override bool ValidateUnit(Unit unit)
    {
        // Every unit is accepted as valid.
        return true;
    }

    protected override ServerRequest CreateRequest()
    {
        return new QuestUnitListRequest();
    }

    protected override SelectableUnitList CreateUnits(ServerResponse response)
    {
        var quest_response = response as QuestUnitListResponse;
        // Stores the cards on the base field first, then attaches lesson skills to those same card
        // objects.
        this.userCards = quest_response.UserCards;
        CardUtil.SetLessonSkill(quest_response.LessonSkills, userCards);
        return new SelectableUnitList(quest_response.Units, quest_response.UnitType, quest_response.UnitType);
    }

    protected override void SaveUnit(Unit unit, Action completion)
    {
        // Sends the unit type and its card ids. The optional completion runs only after the server
        // has answered.
        var request = new QuestUnitUpdateRequest(unit.Type, unit.CardIds());
        CommunicateServer (request, _response => {
            if (completion != null) {
                completion();
            }
        });
    }

    protected override void OnClickAutoOrganizeUnit()
    {
        // No completion callback is given. The excluded character id is null when the parameter
        // was not supplied.
        AutoOrganizeUnit(null, excludedCharacterId);
    }

    protected override void UpdateCardUnitInfo(List<UserCard> _userCards)
    {
        UnitUtil.UpdateCardUnitInfoForQuest(_userCards, units.Selected);
    }

    // ==================== チュートリアル ====================

    private void StartQuestUnitEditTutorial()
    {
        // Each SelectMany step starts only after the previous observable emits. The auto-organize
        // and save steps emit only after the guided button is tapped and the action finishes. The
        // final subscription opens quest id 1's detail screen.
        TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestUnit1)
            .SelectMany(_ => TutorialAutoUnitAsObservable())
            .SelectMany(_ => TutorialSaveUnitAsObservable())
            .SelectMany(_ => TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestUnit2))
            .SelectMany(_ => TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.QuestUnit))
            .SelectMany(_ => TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestUnit3))
            .Subscribe(_ => {
                AppApplication.SwitchController<QuestDetailController>(new ControllerParameter() {
                    { QuestDetailController.ParameterKey.QuestId, 1 },
                }, true);
            });
    }

    private IObservable<UniRx.Unit> TutorialAutoUnitAsObservable()
    {
        // An AsyncSubject emits its last value only on completion and replays it to late
        // subscribers. OnNext followed by OnCompleted releases the next tutorial step exactly
        // once.
        var subject = new AsyncSubject<UniRx.Unit>();

        TutorialConductor.ViewTapGuideAsObservable(currentPanel.AutoUnitButton)
            .Subscribe(view => {
                AutoOrganizeUnit(() => {
                    view.Close();
                    subject.OnNext(UniRx.Unit.Default);
                    subject.OnCompleted();
                }, excludedCharacterId);
            });

        return subject.AsObservable();
    }

    private IObservable<UniRx.Unit> TutorialSaveUnitAsObservable()
    {
        var subject = new AsyncSubject<UniRx.Unit>();

        TutorialConductor.ViewTapGuideAsObservable(currentPanel.SaveUnitButton)
            .Subscribe(view => {
                SaveUnit(units.Selected, () => {
                    // Clears the base flag for unsaved changes, because the unit has just been
                    // saved on the server.
                    isCurrentUnitChanged = false;
                    view.Close();
                    subject.OnNext(UniRx.Unit.Default);
                    subject.OnCompleted();
                });
            });

        return subject.AsObservable();
    }

    public void SetSpecialEffects()
    {
        // Returns early before any response exists. A null map also leaves the panel unchanged.
        if (response == null)
            return;

        var map = (response as QuestUnitListResponse).CardIdSpecialEffectsMap;

        if (map != null) {
            currentPanel.SetSpecialEffects(map);
        }
    }
}
