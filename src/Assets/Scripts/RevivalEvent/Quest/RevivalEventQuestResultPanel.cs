/*
 * Shows quest rewards: gained exp and produce point, jewel icons packed into slots in a fixed
 * order, and an exp gauge that fills level by level. Initialize draws the pre-quest rank and gauge
 * from the user's Before values and places the jewels. StartAnimation splits the exp gain into one
 * segment per level from BeforeLevel to Level and plays them in turn, each slider tween's
 * completion starting the next. When the segment leading into the final level fills,
 * showRankUpView is invoked and the chain resumes only when it calls back.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using GameKit;

public class QuestResultPanel : MonoBehaviour {
    /// <summary>
    /// Seconds for a full bar; segment duration scales linearly with the share of the bar it fills.
    /// </summary>
    private static readonly float gaugeUpVelocity = 1f;

    /// <summary>
    /// One level's slice of the gauge: exp goes from StartExp to FinishExp out of MaxExp while at
    /// Level.
    /// </summary>
    class UserLevelUpSegment {
        public int StartExp;
        public int FinishExp;
        public int MaxExp;
        public int Level;

        public float Duration {
            // A MaxExp of 0 yields 0 for all three values instead of dividing by zero. E.g. Start
            // 200, Finish 500, Max 1000 gives Duration 0.3 and ratios 0.2 to 0.5.
            get { return MaxExp == 0 ? 0 : QuestResultPanel.gaugeUpVelocity * (FinishExp - StartExp) / MaxExp; }
        }

        public float StartRatio {
            get { return MaxExp == 0 ? 0 : (float)StartExp / MaxExp; }
        }

        public float FinishRatio {
            get { return MaxExp == 0 ? 0 : (float)FinishExp / MaxExp; }
        }
    }

    /// <summary>
    /// Large, then M, then S, with red, blue and yellow in each size; this order decides which slot
    /// each jewel takes.
    /// </summary>
    private static readonly List<Jewel.Type> jewelTypeOrder = new List<Jewel.Type>() {
        Jewel.Type.RedL,
        Jewel.Type.BlueL,
        Jewel.Type.YellowL,
        Jewel.Type.RedM,
        Jewel.Type.BlueM,
        Jewel.Type.YellowM,
        Jewel.Type.RedS,
        Jewel.Type.BlueS,
        Jewel.Type.YellowS,
    };

    [SerializeField]
    List<Transform> jewelParents;
    [SerializeField]
    List<UILabel> jewelCountLabels;

    [SerializeField]
    UILabel gotExp;
    [SerializeField]
    UILabel expRatio;
    [SerializeField]
    UISlider expGauge;
    [SerializeField]
    UILabel userRank;
    [SerializeField]
    UILabel gotProducePoint;

    [SerializeField]
    UISprite blueSJewelPrefab;
    [SerializeField]
    UISprite blueMJewelPrefab;
    [SerializeField]
    UISprite blueLJewelPrefab;
    [SerializeField]
    UISprite redSJewelPrefab;
    [SerializeField]
    UISprite redMJewelPrefab;
    [SerializeField]
    UISprite redLJewelPrefab;
    [SerializeField]
    UISprite yellowSJewelPrefab;
    [SerializeField]
    UISprite yellowMJewelPrefab;
    [SerializeField]
    UISprite yellowLJewelPrefab;

    /// <summary>
    /// Jewel type to the slot index it was placed in by LoadOtherJewelCounts.
    /// </summary>
    Dictionary<Jewel.Type, int> JewelsCountMap { get; set; }
    Dictionary<Jewel.Type, int> JewelTypeIndexMap { get; set; }

    int userExp;
    int producePoint;
    User user;

    Action<Action> showRankUpView;

    /// <summary>
    /// Exp needed for each level strictly between BeforeLevel and Level; index 0 is level
    /// BeforeLevel + 1.
    /// </summary>
    List<int> nextLevelExps;

    public void Initialize(Dictionary<Jewel.Type, int> jewelCountMap, int gotUserExp, int gotProducePoint, User user, Action<Action> showRankUpView, List<int> nextLevelExps) {
        JewelsCountMap = jewelCountMap;
        userExp = gotUserExp;
        producePoint = gotProducePoint;
        this.user = user;
        this.showRankUpView = showRankUpView;
        this.nextLevelExps = nextLevelExps;

        userRank.text = user.BeforeLevel.ToString();
        // The float cast keeps the ratio fractional, e.g. 300/1200 gives 0.25 rather than integer
        // 0.
        expGauge.value = (float)user.BeforeExp / user.BeforeNextLevelExp;
        expRatio.text = string.Format("{0}/{1}", TextUtil.NumberFormat(user.BeforeExp), TextUtil.NumberFormat(user.BeforeNextLevelExp));

        // The gain labels stay blank until StartAnimation fills them.
        gotExp.text = string.Empty;
        this.gotProducePoint.text = string.Empty;

        LoadOtherJewelCounts();
    }

    public void StartAnimation(Action completion) {
        gotExp.text = string.Format("+{0}", TextUtil.NumberFormat(userExp));
        gotProducePoint.text = TextUtil.NumberFormat(producePoint);

        List<UserLevelUpSegment> segments = ComputeLevelUpSegments();
        PlayGaugeAnimation(0, segments, delegate () {
            completion.Invoke();
        });
    }

    /// <summary>
    /// Plays segments[index], and the slider tween's Then callback recurses with index + 1; past
    /// the last segment it calls completion. Both tweens share Duration, but only the slider's
    /// callback drives the chain.
    /// </summary>
    void PlayGaugeAnimation(int index, List<UserLevelUpSegment> segments, Action completion) {
        if (index < segments.Count) {
            UserLevelUpSegment segment = segments[index];

            // The denominator is fixed to this segment's MaxExp while the tween counts the
            // numerator.
            string format = "{0}/" + segment.MaxExp.ToString();
            var expValueTweener = TweenLabelIntValue.Add(this.expRatio.gameObject, segment.Duration, segment.FinishExp).WithFormat(format).From(segment.StartExp);
            TweenFillSlider.Add(this.expGauge.gameObject, segment.Duration, segment.FinishRatio).From(segment.StartRatio).Then(delegate () {
                // A full bar means this level was completed, so the rank label advances to Level +
                // 1.
                if (segment.FinishRatio >= 1f) {
                    userRank.text = (segment.Level + 1).ToString();
                    // Only the level-up into user.Level pauses for the rank-up view; earlier
                    // level-ups in a multi-level gain just update the label and continue.
                    if (segment.Level == this.user.Level - 1) {
                        showRankUpView(delegate () {
                            PlayGaugeAnimation(index + 1, segments, completion);
                        });
                        return;
                    }
                }

                PlayGaugeAnimation(index + 1, segments, completion);
            });
        } else {
            completion.Invoke();
        }
    }

    /// <summary>
    /// One segment per level from BeforeLevel to Level inclusive. E.g. BeforeLevel 5, BeforeExp
    /// 300, BeforeNextLevelExp 1000, Level 7, Exp 150, NextLevelExp 1400, nextLevelExps[0] = 1200
    /// gives 5: 300→1000/1000, 6: 0→1200/1200, 7: 0→150/1400. With no level-up, the first branch
    /// wins and the single segment runs BeforeExp→Exp out of BeforeNextLevelExp.
    /// </summary>
    List<UserLevelUpSegment> ComputeLevelUpSegments() {
        List<UserLevelUpSegment> segments = new List<UserLevelUpSegment>();
        for (int level = user.BeforeLevel; level <= user.Level; level++) {
            UserLevelUpSegment segment = new UserLevelUpSegment();
            segment.Level = level;
            if (level == user.BeforeLevel) {
                segment.StartExp = user.BeforeExp;
                segment.MaxExp = user.BeforeNextLevelExp;
            } else if (level == user.Level) {
                segment.StartExp = 0;
                segment.MaxExp = user.NextLevelExp;
            } else {
                segment.StartExp = 0;
                // Level BeforeLevel + 1 reads index 0, so the list needs Level - BeforeLevel - 1
                // entries.
                segment.MaxExp = nextLevelExps[level - user.BeforeLevel - 1];
            }

            // Every level but the last fills to its max, which is what makes FinishRatio reach 1
            // and trigger the rank change.
            if (level == user.Level) {
                segment.FinishExp = user.Exp;
            } else {
                segment.FinishExp = segment.MaxExp;
            }
            segments.Add(segment);
        }
        return segments;
    }

    /// <summary>
    /// Walks jewelTypeOrder and places only types with a positive count, so filled slots are packed
    /// with no gaps; "xN" appears only for counts above one.
    /// </summary>
    void LoadOtherJewelCounts() {
        JewelTypeIndexMap = new Dictionary<Jewel.Type, int>();
        int index = 0;
        foreach (Jewel.Type type in jewelTypeOrder) {
            int count = GetJewelCount(type);
            if (count > 0) {
                GameObjectUtil.CreateGameObject(GetJewelPrefab(type), jewelParents[index].gameObject);
                JewelTypeIndexMap[type] = index;
                if (count > 1) {
                    SetJewelsCountTextFormat(jewelCountLabels[index], count);
                } else {
                    jewelCountLabels[index].text = string.Empty;
                }
                index++;
            }
        }
        // Blanks the count labels of every slot past the last filled one.
        for (int i = index; i < jewelCountLabels.Count; i++) {
            jewelCountLabels[i].text = string.Empty;
        }
    }

    int GetJewelCount(Jewel.Type type) {
        if (JewelsCountMap.ContainsKey(type)) {
            return JewelsCountMap[type];
        }
        return 0;
    }

    GameObject GetJewelPrefab(Jewel.Type type) {
        switch (type) {
            case Jewel.Type.RedS:
                return redSJewelPrefab.gameObject;
            case Jewel.Type.BlueS:
                return blueSJewelPrefab.gameObject;
            case Jewel.Type.YellowS:
                return yellowSJewelPrefab.gameObject;
            case Jewel.Type.RedM:
                return redMJewelPrefab.gameObject;
            case Jewel.Type.BlueM:
                return blueMJewelPrefab.gameObject;
            case Jewel.Type.YellowM:
                return yellowMJewelPrefab.gameObject;
            case Jewel.Type.RedL:
                return redLJewelPrefab.gameObject;
            case Jewel.Type.BlueL:
                return blueLJewelPrefab.gameObject;
            case Jewel.Type.YellowL:
                return yellowLJewelPrefab.gameObject;
            default:
                return null;
        }
    }

    void SetJewelsCountTextFormat(UILabel label, int value) {
        label.text = string.Format("x{0}", value);
    }
}
