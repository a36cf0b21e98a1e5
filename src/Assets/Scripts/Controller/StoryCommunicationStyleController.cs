/*
 * Extends the story controller so that, when the story ends, the player may have to answer a
 * choice before the base ending runs. EndStory reads the event type and a key-to-value choices map
 * from the controller parameters; with no map it ends normally. A Normal event shows a pick-one
 * list of the map values, and a Touch event lets the player tap a hit area on the character.
 * Either answer goes through OnClickAnswer, which finds the key whose value matches, stores it in
 * SelectedKey and only then calls the base EndStory.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// ストーリー：デバック用コントローラ
/// </summary>
public class StoryCommunicationStyleController : StoryController
{
    /// <summary>プレハブへのパス</summary>
    public static new string PrefabDirPath { get { return "Prefabs/Story"; } }

    /// <summary>デバック用プレハブ名</summary>
    public static new string PrefabName { get { return "StoryCommunicationStyleController"; } }

    /// <summary>プロパティ</summary>
    public string SelectedKey {
        // Set only by OnClickAnswer; it holds an empty string when no map value equals the answer.
        private set;
        get;
    }

    [SerializeField]
    private GKUILayer choiceLayer;

    public class ParameterKey
    {
        public static readonly string EventType = typeof(QuestEvent.EventType).Name;
        public static readonly string ChoicesMap = "ChoicesMap";
    }


    /// <summary>
    /// StoryView達が閉じて、全て処理終わった状態
    /// </summary>
    protected override void EndStory()
    {
        // Touch input is disabled while an answer is pending. With a non-null map and an event
        // type other than Normal or Touch, nothing is shown and the base EndStory is not called.
        SetTouchable(false);
        var eventType = controllerParameter.GetValue<QuestEvent.EventType>(ParameterKey.EventType);
        var choicesMap = controllerParameter.GetValue<Dictionary<string, string>>(ParameterKey.ChoicesMap);
        if (choicesMap != null)
        {
            switch (eventType)
            {
                case QuestEvent.EventType.Normal:
                    CommunicateWithWord(choicesMap);
                    break;
                case QuestEvent.EventType.Touch:
                    CommunicateWithTouch(choicesMap);
                    break;
            }
        }
        else
        {
            base.EndStory();
        }
    }

    private void CommunicateWithWord(Dictionary<string, string> choicesMap)
    {
        // Only the map values are shown; the chosen value comes back and OnClickAnswer maps it
        // back to its key.
        var choices = new List<string>();
        foreach (var map in choicesMap)
        {
            choices.Add(map.Value);
        }
        // The modal opens on the parent controller at the depth configured on choiceLayer.
        var view = this.ParentController().PresentModalView<SelectOneView>(SelectOneView.Prefab,
                                                                      (LayerDefine.LayerDepth)choiceLayer.LayerDepth);
        view.Initialize(AppLocalization.Dictionary.SelectOne, choices,
                        (_selected) =>
        {
            view.Close();
            OnClickAnswer(choicesMap, _selected);
        });
    }

    private void CommunicateWithTouch(Dictionary<string, string> choicesMap)
    {
        // The handler is added with += to characterHelper.OnTap; taps on areas whose position code
        // is not among the map values are ignored.
        characterHelper.OnTap += (_key, _hitArea) =>
        {
            if (IsHitAreaContainsChoicesMap(choicesMap, _hitArea))
            {
                // The dialog shows the position's enum name, while the answer passed on is the
                // enum's integer value as a string.
                QuestEvent.EventTouchPosition touchPosition = ConvertHitAreaToEventTouchPositionType(_hitArea);
                this.ParentController().ShowDialogView(_key, touchPosition.ToString(),
                    () =>
                {
                    OnClickAnswer(choicesMap, ((int)touchPosition).ToString());
                });
            }
        };
        characterHelper.SetEnableTap(true);
    }

    bool IsHitAreaContainsChoicesMap(Dictionary<string, string> choicesMap, L2DHitArea.HitAreaType hitAreaType)
    {
        // For touch events the map values must be EventTouchPosition integer codes written as
        // strings, since that is what is compared here.
        return choicesMap.ContainsValue(((int)ConvertHitAreaToEventTouchPositionType(hitAreaType)).ToString());
    }

    private QuestEvent.EventTouchPosition ConvertHitAreaToEventTouchPositionType(L2DHitArea.HitAreaType hitAreaType)
    {
        // Hair is the default, so any hit area not listed below counts as Hair; upper-arm and
        // forearm areas on each side collapse into a single arm position.
        var eventTouchPosition = QuestEvent.EventTouchPosition.Hair;
        switch (hitAreaType)
        {
            case L2DHitArea.HitAreaType.Hair:
                eventTouchPosition = QuestEvent.EventTouchPosition.Hair;
                break;
            case L2DHitArea.HitAreaType.Face:
                eventTouchPosition = QuestEvent.EventTouchPosition.Face;
                break;
            case L2DHitArea.HitAreaType.Chest:
                eventTouchPosition = QuestEvent.EventTouchPosition.Chest;
                break;
            case L2DHitArea.HitAreaType.Stomach:
                eventTouchPosition = QuestEvent.EventTouchPosition.Stomach;
                break;
            case L2DHitArea.HitAreaType.RightUpperArm:
            case L2DHitArea.HitAreaType.RightForeArm:
                eventTouchPosition = QuestEvent.EventTouchPosition.RightArm;
                break;
            case L2DHitArea.HitAreaType.LeftUpperArm:
            case L2DHitArea.HitAreaType.LeftForeArm:
                eventTouchPosition = QuestEvent.EventTouchPosition.LeftArm;
                break;
        }
        return eventTouchPosition;
    }

    /// <summary>
    /// リザルトボタンタップ
    /// </summary>
    public void OnClickAnswer(Dictionary<string, string> choicesMap, string selectedValue)
    {
        // If several entries share the selected value, the last one enumerated wins, because the
        // loop does not stop at the first match.
        string selectedKey = string.Empty;
        foreach (var kv in choicesMap)
        {
            if (kv.Value.Equals(selectedValue))
                selectedKey = kv.Key;
        }
        SelectedKey = selectedKey;
        base.EndStory();
    }

}
