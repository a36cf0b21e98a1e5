/*
 * Holds a snapshot of a user's quest progress read from a key-value dictionary. Initialize copies
 * each entry into a property. Plain values go through Value and List, and nested objects through
 * ConvertToEntity and ConvertToEntityList. String-keyed maps go through private Set methods that
 * parse each key with int.Parse and, for jewel maps, cast it to Jewel.Type. CardInfo reads one
 * card entry of CardIdInfoMap. IsClearQuest compares the per-day win counts with BattleDays once
 * both have been loaded.
 */
using UnityEngine;

using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

using GameKit;

public class UserCurrentQuest : IEntity
{

    public int QuestId { get; private set; }
    public int AreaId { get; private set; }
    public int FeverCount { get; private set; }
    public Dictionary<int, bool> CompletedMissionMap { get; private set; }
    public Dictionary<Jewel.Type, int> JewelsCountMap { get; private set; }
    public IntIntMapEntity BirthdayPresentsCountMap { get; private set; }
    public Dictionary<int, int> DayBattleWinsCountMap { get; private set; }
    public int Luck { get; private set; }
    public int QuestCardId { get; private set; }
    public int EventCardId { get; private set; }
    public Dictionary<int, CardInfo> CardIdInfoMap { get; private set; }
    public Dictionary<int, List<int>> AreaIdCardIdsMap { get; private set; }
    public List<int> BattleDays { get; private set; }
    public int Day { get; private set; }
    public int RemainingDays { get; private set; }
    public int LessonResultTypeId { get; private set; }
    public int LessonChainCount { get; private set; }
    public int FeverPoint { get; private set; }
    public List<Dictionary<Jewel.Type, int>> ChainCountJewelsMaps { get; private set; }
    public List<IntIntMapEntity> ChainCountBirthdayPresentsMaps { get; private set; }
    public List<int> ChainCountCurrentBirthdayPresentPoints { get; private set; }
    public int BirthdayPresentPoint { get; private set; }
    public List<MaterialsMap> ChainCountMaterialsMaps { get; private set; }
    public List<MaterialsMap> ChainCountCurrentMaterialsMaps { get; private set; }
    public string MaterialGroupKey { get; private set; }
    public MaterialsMap MaterialsMap { get; private set; }
    public List<int> DisplayMaterialTypeIds { get; private set; }
    public Dictionary<int, int> CardIdExpMap { get; private set; }
    /// <summary>
    /// CardEventInfoMap is the only property here with a public setter, so code outside this class
    /// can replace the map after Initialize has filled it.
    /// </summary>
    public Dictionary<int, CardEventInfo> CardEventInfoMap { get; set; }
    public List<QuestLessonAction> LessonActions { get; private set; }
    public List<Item> EffectiveItems { get; private set; }
    public List<string> EffectiveFactorNames { get; private set; }

    /// <summary>
    /// True when DayBattleWinsCountMap has exactly as many entries as BattleDays and every entry
    /// has at least BattleConstants.BattleWinTurnCount wins. Only the counts are compared, so the
    /// map's keys are not matched against the list. Both properties must already have been set by
    /// Initialize, because the getter reads them directly. Example: BattleDays [1, 4] with a single
    /// map entry returns false at the count check, before any win total is looked at.
    /// </summary>
    public bool IsClearQuest {
        get {
            if (DayBattleWinsCountMap.Count != BattleDays.Count) {
                return false;
            }

            foreach (var vict in DayBattleWinsCountMap) {
                if (vict.Value < BattleConstants.BattleWinTurnCount) {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Keys that Initialize reads. Each string must match the incoming data exactly, since changing
    /// one makes its property read a different entry.
    /// </summary>
    private class ValueKey
    {
        public static readonly string QuestId = "quest_id";
        public static readonly string AreaId = "area_id";
        public static readonly string FeverCount = "fever_count";
        public static readonly string CompletedMissionMap = "completed_mission_map";
        public static readonly string JewelsCountMap = "jewels_count_map";
        public static readonly string BirthdayPresentsCountMap = "birthday_presents_count_map";
        public static readonly string DayBattleWinsCountMap = "day_battle_wins_count_map";
        public static readonly string Luck = "luck";
        public static readonly string QuestCardId = "quest_card_id";
        public static readonly string EventCardId = "event_card_id";
        public static readonly string CardIdInfoMap = "card_id_info_map";
        public static readonly string CardEventInfoMap = "card_event_info_map";
        public static readonly string AreaIdCardIdsMap = "area_id_card_ids_map";
        public static readonly string BattleDays = "battle_days";
        public static readonly string Day = "day";
        public static readonly string RemainingDays = "remaining_days";
        public static readonly string LessonResultTypeId = "lesson_result_type_id";
        public static readonly string LessonChainCount = "lesson_chain_count";
        public static readonly string FeverPoint = "fever_point";
        public static readonly string ChainCountJewelsMaps = "chain_count_jewels_maps";
        public static readonly string ChainCountBirthdayPresentsMaps = "chain_count_birthday_presents_maps";
        public static readonly string ChainCountCurrentBirthdayPresentPoints = "chain_count_current_birthday_present_points";
        public static readonly string BirthdayPresentPoint = "birthday_present_point";
        public static readonly string ChainCountMaterialsMaps = "chain_count_materials_maps";
        public static readonly string ChainCountCurrentMaterialsMaps = "chain_count_current_materials_maps";
        public static readonly string MaterialGroupKey = "material_group_key";
        public static readonly string MaterialsMap = "materials_map";
        public static readonly string DisplayMaterialTypeIds = "display_material_type_ids";
        public static readonly string CardIdExpMap = "card_id_exp_map";
        public static readonly string LessonActions = "lesson_actions";
        public static readonly string EffectiveItems = "effective_items";
        public static readonly string EffectiveFactorNames = "effective_factor_names";
    }

    /// <summary>
    /// Fills every property from the dictionary in one pass. Each step reads only its own key and
    /// writes only its own property, so the order of the steps does not matter. A property whose
    /// Set method finds no raw map is not assigned and keeps its earlier value, which is null on a
    /// fresh instance.
    /// </summary>
    public void Initialize(IDictionary dictionary)
    {
        QuestId = dictionary.Value<int>(ValueKey.QuestId);
        AreaId = dictionary.Value<int>(ValueKey.AreaId);
        FeverCount = dictionary.Value<int>(ValueKey.FeverCount);
        SetCompletedMissionMap(dictionary);
        SetJewelsCountMap(dictionary);
        BirthdayPresentsCountMap = dictionary.ConvertToEntity<IntIntMapEntity>(ValueKey.BirthdayPresentsCountMap);
        SetDayBattleWinsCountMap(dictionary);
        Luck = dictionary.Value<int>(ValueKey.Luck);
        QuestCardId = dictionary.Value<int>(ValueKey.QuestCardId);
        EventCardId = dictionary.Value<int>(ValueKey.EventCardId);
        SetCardIdInfoMap(dictionary);
        SetAreaIdCardIdsMap(dictionary);
        SetCardEventInfoMap(dictionary);
        BattleDays = dictionary.List<int>(ValueKey.BattleDays);
        Day = dictionary.Value<int>(ValueKey.Day);
        RemainingDays = dictionary.Value<int>(ValueKey.RemainingDays);
        LessonResultTypeId = dictionary.Value<int>(ValueKey.LessonResultTypeId);
        LessonChainCount = dictionary.Value<int>(ValueKey.LessonChainCount);
        FeverPoint = dictionary.Value<int>(ValueKey.FeverPoint);
        SetChainCountJewelsMaps(dictionary);
        ChainCountBirthdayPresentsMaps = dictionary.ConvertToEntityList<IntIntMapEntity>(ValueKey.ChainCountBirthdayPresentsMaps);
        ChainCountCurrentBirthdayPresentPoints = dictionary.List<int>(ValueKey.ChainCountCurrentBirthdayPresentPoints);
        BirthdayPresentPoint = dictionary.Value<int>(ValueKey.BirthdayPresentPoint);
        ChainCountMaterialsMaps = dictionary.ConvertToEntityList<MaterialsMap>(ValueKey.ChainCountMaterialsMaps);
        ChainCountCurrentMaterialsMaps = dictionary.ConvertToEntityList<MaterialsMap>(ValueKey.ChainCountCurrentMaterialsMaps);
        MaterialGroupKey = dictionary.Value<string>(ValueKey.MaterialGroupKey);
        MaterialsMap = dictionary.ConvertToEntity<MaterialsMap>(ValueKey.MaterialsMap);
        DisplayMaterialTypeIds = dictionary.List<int>(ValueKey.DisplayMaterialTypeIds);
        SetCardIdExpMap(dictionary);
        LessonActions = dictionary.ConvertToEntityList<QuestLessonAction>(ValueKey.LessonActions);
        EffectiveItems = dictionary.ConvertToEntityList<Item>(ValueKey.EffectiveItems);
        EffectiveFactorNames = dictionary.List<string>(ValueKey.EffectiveFactorNames);
    }

    /// <summary>
    /// Rebuilds CompletedMissionMap with integer keys from the string-keyed raw map. A key that is
    /// not a decimal integer makes int.Parse throw FormatException. Two raw keys that parse to the
    /// same number, such as "7" and "07", make Add throw ArgumentException. When the raw map is
    /// null the property is left untouched.
    /// </summary>
    private void SetCompletedMissionMap(IDictionary dictionary)
    {
        var raws = dictionary.Dictionary<bool>(ValueKey.CompletedMissionMap);

        if (raws != null) {
            CompletedMissionMap = new Dictionary<int, bool>();

            foreach (var vict in raws) {
                var key = int.Parse(vict.Key);
                var value = vict.Value;

                CompletedMissionMap.Add(key, value);
            }
        }
    }

    /// <summary>
    /// Uses the same key parsing as SetCompletedMissionMap, then casts each parsed key to
    /// Jewel.Type. The cast is unchecked, so a number with no named enum member is stored as that
    /// raw value; for example, key "3" becomes (Jewel.Type)3.
    /// </summary>
    private void SetJewelsCountMap(IDictionary dictionary)
    {
        var raws = dictionary.Dictionary<int>(ValueKey.JewelsCountMap);

        if (raws != null) {
            JewelsCountMap = new Dictionary<Jewel.Type, int>();

            foreach (var vict in raws) {
                JewelsCountMap.Add((Jewel.Type)int.Parse(vict.Key), vict.Value);
            }
        }
    }

    /// <summary>
    /// The entries built here are what IsClearQuest counts against BattleDays, and their values are
    /// compared with BattleConstants.BattleWinTurnCount. Parsing and duplicate rules match
    /// SetCompletedMissionMap.
    /// </summary>
    private void SetDayBattleWinsCountMap(IDictionary dictionary)
    {
        var raws = dictionary.Dictionary<int>(ValueKey.DayBattleWinsCountMap);

        if (raws != null) {
            DayBattleWinsCountMap = new Dictionary<int, int>();

            foreach (var vict in raws) {
                var key = int.Parse(vict.Key);
                var value = vict.Value;

                DayBattleWinsCountMap.Add(key, value);
            }
        }
    }

    /// <summary>
    /// Per-card values nested inside the card_id_info_map entry. The constructor reads three values
    /// from one card's own dictionary.
    /// </summary>
    public class CardInfo
    {
        private class ValueKey
        {
            public static readonly string CharacterId = "character_id";
            public static readonly string Trust = "trust";
            public static readonly string IdolTypeId = "idol_type_id";
        }

        public CardInfo(IDictionary dictionary)
        {
            CharacterId = dictionary.Value<int>(ValueKey.CharacterId);
            Trust = dictionary.Value<int>(ValueKey.Trust);
            // The integer id is cast straight to IdolType without a range check, so an undefined
            // id survives as a raw enum value.
            IdolType = (IdolType)dictionary.Value<int>(ValueKey.IdolTypeId);
        }

        public int CharacterId { get; set; }
        public int Trust { get; set; }
        public IdolType IdolType { get; set; }
    }

    /// <summary>
    /// Uses the indexer rather than Add, so two raw keys that parse to the same card id keep the
    /// later CardInfo instead of throwing. The iteration order of the raw map decides which one is
    /// kept.
    /// </summary>
    private void SetCardIdInfoMap(IDictionary dictionary)
    {
        var raws = dictionary.Dictionary<IDictionary>(ValueKey.CardIdInfoMap);

        if (raws != null) {
            CardIdInfoMap = new Dictionary<int, CardInfo>();

            foreach (var vict in raws) {
                CardIdInfoMap[int.Parse(vict.Key)] = new CardInfo(vict.Value);
            }
        }
    }

    /// <summary>
    /// Each raw value is an IList converted with ToList&lt;int&gt;, giving one list of ids per
    /// parsed key. Add throws if two keys parse to the same number.
    /// </summary>
    private void SetAreaIdCardIdsMap(IDictionary dictionary)
    {
        var raws = dictionary.Dictionary<IList>(ValueKey.AreaIdCardIdsMap);

        if (raws != null) {
            AreaIdCardIdsMap = new Dictionary<int, List<int>>();

            foreach (var vict in raws) {
                var key = int.Parse(vict.Key);
                var ids = vict.Value.ToList<int>();

                AreaIdCardIdsMap.Add(key, ids);
            }
        }
    }

    /// <summary>
    /// Like SetCardIdInfoMap, this uses the indexer, so a repeated parsed key overwrites the
    /// earlier entry. Each value is built by the CardEventInfo constructor from that entry's
    /// dictionary.
    /// </summary>
    private void SetCardEventInfoMap(IDictionary dictionary)
    {
        var raws = dictionary.Dictionary<IDictionary>(ValueKey.CardEventInfoMap);

        if (raws != null) {
            CardEventInfoMap = new Dictionary<int, CardEventInfo>();

            foreach (var vict in raws) {
                CardEventInfoMap[int.Parse(vict.Key)] = new CardEventInfo(vict.Value);
            }
        }
    }

    /// <summary>
    /// Turns a list of string-keyed dictionaries into a list of jewel maps, one per raw element and
    /// in the same order, so index i here matches element i of the raw list. Each inner key is
    /// parsed and cast to Jewel.Type as in SetJewelsCountMap. An element with no entries still adds
    /// an empty map rather than being skipped, so the indexes stay aligned.
    /// </summary>
    private void SetChainCountJewelsMaps(IDictionary dictionary)
    {
        var rawsComposite = dictionary.List<IDictionary>(ValueKey.ChainCountJewelsMaps);

        if (rawsComposite != null) {
            ChainCountJewelsMaps = new List<Dictionary<Jewel.Type, int>>();

            rawsComposite.ForEach(rawsSimple => {
                var jewelsMap = new Dictionary<Jewel.Type, int>();
                foreach (var vict in rawsSimple.ToDictionary<int>()) {
                    var jewelType = (Jewel.Type)int.Parse(vict.Key);
                    jewelsMap.Add(jewelType, vict.Value);
                }

                ChainCountJewelsMaps.Add(jewelsMap);
            });
        }
    }

    /// <summary>
    /// Builds CardIdExpMap with the same parsing and duplicate rules as SetCompletedMissionMap; the
    /// int values are stored unchanged.
    /// </summary>
    private void SetCardIdExpMap(IDictionary dictionary)
    {
        var raws = dictionary.Dictionary<int>(ValueKey.CardIdExpMap);

        if (raws != null) {
            CardIdExpMap = new Dictionary<int, int>();

            foreach (var vict in raws) {
                var key = int.Parse(vict.Key);
                var value = vict.Value;

                CardIdExpMap.Add(key, value);
            }
        }
    }
}
