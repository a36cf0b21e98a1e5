/*
 * Shows the counts of three SS jewel types, counts each label down to zero, and as each countdown
 * ends drops in a bonus S jewel of the same color if one was earned. A timer then waits for the
 * longest countdown, shows the bonus produce point and calls the completion. Initialize stores the
 * count maps and writes the starting "xN" labels, and StartAnimation reads those maps, so it must
 * come after. Bonus jewels fill bonusJewelParents slots in the order their countdowns finish,
 * tracked in jewelTypeIndexMap so each type appears once.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using GameKit;

public class QuestResultJewelBonusPanel : MonoBehaviour {
    /// <summary>
    /// Countdown length scales with the count as 0.75 * count / 100 seconds, e.g. 40 jewels count
    /// down in 0.3 s and 0 jewels in none.
    /// </summary>
    private static readonly float jewelCountDownDuration = 0.75f;

    [SerializeField]
    UILabel vocalPointLabel;
    [SerializeField]
    UILabel dancePointLabel;
    [SerializeField]
    UILabel perfPointLabel;

    [SerializeField]
    UISprite blueSJewelPrefab;
    [SerializeField]
    UISprite redSJewelPrefab;
    [SerializeField]
    UISprite yellowSJewelPrefab;

    [SerializeField]
    UILabel bonusProducePointLabel;

    [SerializeField]
    List<Transform> bonusJewelParents;
    [SerializeField]
    List<UILabel> bonusJewelCountLabels;

    /// <summary>
    /// Bonus jewel type to the slot it took; it is recreated empty on each Initialize.
    /// </summary>
    Dictionary<Jewel.Type, int> jewelTypeIndexMap;

    Dictionary<Jewel.Type, int> jewelsCountMap;

    Dictionary<Jewel.Type, int> bonusJewelsCountMap;

    int bonusProducePoint;

    public void Initialize(Dictionary<Jewel.Type, int> jewelCountMap, Dictionary<Jewel.Type, int> bonusJewelsCountMap, int bonusProducePoint) {
        jewelTypeIndexMap = new Dictionary<Jewel.Type, int>();
        jewelsCountMap = jewelCountMap;
        this.bonusJewelsCountMap = bonusJewelsCountMap;
        this.bonusProducePoint = bonusProducePoint;

        LoadSSJewelCounts();
    }

    void LoadSSJewelCounts() {
        // The pairing dance↔RedSS, vocal↔BlueSS, perf↔YellowSS is the same one StartAnimation uses
        // for its tweens and bonus colors.
        SetJewelsCountTextFormat(dancePointLabel, GetJewelCount(Jewel.Type.RedSS));
        SetJewelsCountTextFormat(vocalPointLabel, GetJewelCount(Jewel.Type.BlueSS));
        SetJewelsCountTextFormat(perfPointLabel, GetJewelCount(Jewel.Type.YellowSS));
    }

    /// <summary>
    /// Types absent from the map count as zero.
    /// </summary>
    int GetJewelCount(Jewel.Type type) {
        if (jewelsCountMap.ContainsKey(type)) {
            return jewelsCountMap[type];
        }
        return 0;
    }

    void SetJewelsCountTextFormat(UILabel label, int value) {
        label.text = string.Format("x{0}", value);
    }

    public void StartAnimation(Action completion) {
        int dancePoint = GetJewelCount(Jewel.Type.RedSS);
        int vocalPoint = GetJewelCount(Jewel.Type.BlueSS);
        int perfPoint = GetJewelCount(Jewel.Type.YellowSS);
        dancePointLabel.text = dancePoint.ToString();
        vocalPointLabel.text = vocalPoint.ToString();
        perfPointLabel.text = perfPoint.ToString();
        SetJewelsCountTextFormat(vocalPointLabel, 0);
        SetJewelsCountTextFormat(perfPointLabel, 0);

        float dancePointDurationPerOne = jewelCountDownDuration * dancePoint / 100f;
        float vocalPointDurationPerOne = jewelCountDownDuration * vocalPoint / 100f;
        float perfPointDurationPerOne = jewelCountDownDuration * perfPoint / 100f;

        GameObject dancePointTweenerRoot = dancePointLabel.gameObject;
        // Counts the label from its count down to 0 as "x{0}"; when it ends, a RedS bonus is shown
        // only if the bonus map holds a positive count for it.
        TweenLabelIntValue.Add(dancePointTweenerRoot, dancePointDurationPerOne, 0).WithFormat("x{0}").From(dancePoint).Then(delegate () {
            if (bonusJewelsCountMap.ContainsKey(Jewel.Type.RedS) && bonusJewelsCountMap[Jewel.Type.RedS] > 0) {
                ShowBonusJewel(Jewel.Type.RedS, bonusJewelsCountMap[Jewel.Type.RedS]);
            }
        });

        GameObject vocalPointTweenerRoot = vocalPointLabel.gameObject;
        TweenLabelIntValue.Add(vocalPointTweenerRoot, vocalPointDurationPerOne, 0).WithFormat("x{0}").From(vocalPoint).Then(delegate () {
            if (bonusJewelsCountMap.ContainsKey(Jewel.Type.BlueS) && bonusJewelsCountMap[Jewel.Type.BlueS] > 0) {
                ShowBonusJewel(Jewel.Type.BlueS, bonusJewelsCountMap[Jewel.Type.BlueS]);
            }
        });

        GameObject perfPointTweenerRoot = perfPointLabel.gameObject;
        TweenLabelIntValue.Add(perfPointTweenerRoot, perfPointDurationPerOne, 0).WithFormat("x{0}").From(perfPoint).Then(delegate () {
            if (bonusJewelsCountMap.ContainsKey(Jewel.Type.YellowS) && bonusJewelsCountMap[Jewel.Type.YellowS] > 0) {
                ShowBonusJewel(Jewel.Type.YellowS, bonusJewelsCountMap[Jewel.Type.YellowS]);
            }
        });

        // The wait is timed separately from the tweens, using the longest of the three durations,
        // so the produce point and completion follow the slowest countdown.
        float maxDuration = Mathf.Max(dancePointDurationPerOne, vocalPointDurationPerOne, perfPointDurationPerOne);
        ActionChainManager actionChainManager = ActionChainManager.Create(this.gameObject);
        actionChainManager.Wait(maxDuration);
        actionChainManager.Add(delegate () {
            bonusProducePointLabel.text = bonusProducePoint.ToString();
            completion.Invoke();
        });
        actionChainManager.Execute();
    }

    /// <summary>
    /// Only the first call per type does anything: it plays the sound and places the prefab in the
    /// next free slot (slot = number of types shown so far), e.g. BlueS finishing first takes slot
    /// 0 and RedS then takes slot 1. A count label is written only for more than one jewel.
    /// </summary>
    void ShowBonusJewel(Jewel.Type type, int jewelsCount) {
        if (!jewelTypeIndexMap.ContainsKey(type)) {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Jewel);
            int index = jewelTypeIndexMap.Keys.Count;
            GameObjectUtil.CreateGameObject(GetJewelPrefab(type), bonusJewelParents[index].gameObject);
            if (jewelsCount > 1) {
                SetJewelsCountTextFormat(bonusJewelCountLabels[index], jewelsCount);
            }
            jewelTypeIndexMap[type] = index;
        }
    }

    /// <summary>
    /// Only the three S jewel types have prefabs here; any other type yields null.
    /// </summary>
    GameObject GetJewelPrefab(Jewel.Type type) {
        switch (type) {
            case Jewel.Type.RedS:
                return redSJewelPrefab.gameObject;
            case Jewel.Type.BlueS:
                return blueSJewelPrefab.gameObject;
            case Jewel.Type.YellowS:
                return yellowSJewelPrefab.gameObject;
            default:
                return null;
        }
    }
}
