/*
 * Quest entity filled from a dictionary. Initialize reads scalar fields, a list of QuestMission
 * entities, and a nested AssetCodeMap that later serves the BGM asset code. The three mission ids
 * and the Missions list are read from separate keys and are not checked against each other. Enable
 * is the one value that gets a default when its key is absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class Quest : IEntity {
    /** 指定したクエスト補助オプション */
    public enum Option {
        NoCardEventIfCompleted = 1, /**< 全ステージを１度はクリアしていたら衣装ガチャを回せない */
        CharaEventAvailableInEventQuest = 2 /**< イベント限定クエストでも恋愛度イベント可能 */
    }
    #region Property
    public int Id { get; set; }
    public string Name { get; private set; }
    public int CategoryId { get; private set; }
    public bool Enable { get; private set; }
    public int Ap { get; private set; }
    public int Mission1Id { get; private set; }
    public int Mission2Id { get; private set; }
    public int Mission3Id { get; private set; }
    public int BaseProducePoint { get; set; }
    public int CardId { get; private set; }
    public List<QuestMission> Missions { get; private set; }
    #endregion

    #region Convenience Property
    /// <summary>
    /// Looks up the "bgm" entry in assetCodeMap, which is assigned only in Initialize, so this
    /// depends on Initialize having run.
    /// </summary>
    public string BgmAssetCode { get { return assetCodeMap.AssetCode(ValueKey.Bgm); } }
    #endregion

    #region Local Member Variables
    /// <summary>
    /// Kept private; callers reach it only through BgmAssetCode.
    /// </summary>
    private AssetCodeMap assetCodeMap;
    #endregion

    #region Implement IEntity
    public void Initialize(IDictionary dictionary) {
        Id = dictionary.Value<int>(ValueKey.Id);
        Name = dictionary.Value<string>(ValueKey.Name);
        Ap = dictionary.Value<int>(ValueKey.Ap);
		// A missing enable key means the quest is enabled; a present key is read as-is, so false
		// disables it.
		if (dictionary.Contains(ValueKey.Enable)) {
			Enable = dictionary.Value<bool>(ValueKey.Enable);
		} else {
			Enable = true;
		}
        CategoryId = dictionary.Value<int>(ValueKey.CategoryId);
        Mission1Id = dictionary.Value<int>(ValueKey.Mission1Id);
        Mission2Id = dictionary.Value<int>(ValueKey.Mission2Id);
        Mission3Id = dictionary.Value<int>(ValueKey.Mission3Id);
        BaseProducePoint = dictionary.Value<int>(ValueKey.BaseProducePoint);
        // Missions holds QuestMission entities converted from the missions entry.
        Missions = dictionary.ConvertToEntityList<QuestMission>(ValueKey.Missions);
        CardId = dictionary.Value<int>(ValueKey.CardId);
        assetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
    }
    #endregion

    #region Inner classes
    /// <summary>
    /// Wire key names; Bgm is a key inside the asset code map, not in the quest dictionary itself.
    /// </summary>
    private class ValueKey {
        public static readonly string Id = "id";
        public static readonly string Name = "name";
        public static readonly string Ap = "ap";
        public static readonly string CategoryId = "category_id";
        public static readonly string Mission1Id = "mission1_id";
        public static readonly string Mission2Id = "mission2_id";
        public static readonly string Mission3Id = "mission3_id";
        public static readonly string CardId = "card_id";
        public static readonly string Missions = "missions";
        public static readonly string BaseProducePoint = "base_produce_point";
        public static readonly string Enable = "enable";
        public static readonly string AssetCodeMap = "asset_code_map";
        public static readonly string Bgm = "bgm";
    }
    #endregion
}
