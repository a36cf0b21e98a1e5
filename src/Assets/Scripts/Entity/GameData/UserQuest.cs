/*
 * Holds one quest's saved state for a user and builds it from a loosely typed key/value source.
 * Initialize reads each field under the string keys in ValueKey. The two private setters turn the
 * string-keyed mission and card maps into int-keyed dictionaries. EventDiscoveryRate works only on
 * the card map filled by that step, so it reports 0 until Initialize has produced a non-null map.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Entityデータクラス「ユーザークエスト」。
/// </summary>
public class UserQuest : IEntity {
    #region Properties
    /// <summary>
    /// クエストIDを取得,設定。
    /// </summary>
    /// <value>クエストID</value>
    public int QuestId { get;set; }

    /// <summary>
    /// クリア済み状態を取得,設定。
    /// </summary>
    /// <value>クリア済み状態</value>
    public bool Clear { get; set;}

    /// <summary>
    /// 達成済みミッションマップを取得,設定。
    /// </summary>
    /// <value>達成済みミッションマップ</value>
    public Dictionary<int,bool> CompletedMissionMap { get; set;}

    /// <summary>
    /// 送信済み達成報酬マップを取得,設定。
    /// </summary>
    /// <value>送信済み達成マップ</value>
    public Dictionary<string,bool> SentMissionBonusMap { get; set;}

    /// <summary>
    /// カードイベント情報を取得,設定。
    /// </summary>
    /// <value>カードイベント情報</value>
    public Dictionary<int, CardEventInfo> CardEventInfoMap {get;set;}
    #endregion // プロパティ

    #region Enum
    /// <summary>
    /// キー。
    /// </summary>
    class ValueKey {
        /// <summary>
        /// クエストID。
        /// </summary>
        public static readonly string QuestId = "quest_id";

        /// <summary>
        /// クリア。
        /// </summary>
        public static readonly string Clear = "clear";

        /// <summary>
        /// 達成済みミッションマップ。
        /// </summary>
        public static readonly string CompletedMissionMap = "completed_mission_map";

        /// <summary>
        /// 送信済み達成報酬マップ。
        /// </summary>
        public static readonly string SentMissionBonusMap = "sent_mission_bonus_map";

        /// <summary>
        /// カードイベント情報マップ。
        /// </summary>
        public static readonly string CardEventInfoMap = "card_event_info_map";
    }
    #endregion


    #region Public Method
    /// <summary>
    /// カード発見率を取得。
    /// </summary>
    /// <returns>カード発見率</returns>
    public int EventDiscoveryRate() {
        // 1つも発見していない場合は0
        if (this.CardEventInfoMap == null) {
            // The card map stays null when Initialize found no card map, so a quest without card
            // data counts as 0% rather than failing.
            return 0;
        }

        // カードIDリストを取得
        Dictionary<int, CardEventInfo>.KeyCollection cardDiscoveredIdSet = this.CardEventInfoMap.Keys;
        // Every card present in the map counts toward the denominator, whether cleared or not.
        int discoverableCount = cardDiscoveredIdSet.Count;

        // 発見済みのカード枚数
        int discoveredCount = 0;

        // 発見済みのカードを絞り込む
        foreach (int id in cardDiscoveredIdSet) {
            CardEventInfo info = this.CardEventInfoMap[id];

            // A card counts as discovered only when its own Clear flag is set.
            if (info.Clear) {
                ++discoveredCount;
            }
        }

        // 発見率計算(0除算ガード)
        if (discoverableCount == 0) {
            // An empty but non-null map reaches here with 0 entries, and returning early keeps the
            // division below from throwing.
            return 0;
        }

        // Integer arithmetic truncates toward zero: 2 cleared of 3 gives 200 / 3 = 66, and all
        // cleared gives exactly 100.
        return (discoveredCount * 100) / discoverableCount;
    }

    /// <summary>
    /// 初期化。
    /// </summary>
    /// <param name="dictionary">RowData.ContentData</param>
    public void Initialize(IDictionary dictionary) {
        this.QuestId = dictionary.Value<int>(ValueKey.QuestId);
        this.Clear = dictionary.Value<bool>(ValueKey.Clear);
        // When the source has no such map, the setters leave the matching property unchanged, so
        // on a new object it stays null.
        SetCompletedMissionMap(dictionary);
        SetCardEventInfoMap(dictionary);
        this.SentMissionBonusMap = dictionary.Dictionary<bool>(ValueKey.SentMissionBonusMap);
    }
    #endregion

    #region Private Method
    /// <summary>
    /// 達成済みミッションマップを設定。
    /// </summary>
    /// <param name="dictionary">データ</param>
    void SetCompletedMissionMap(IDictionary dictionary) {
        Dictionary<string, bool> map = dictionary.Dictionary<bool>(ValueKey.CompletedMissionMap);

        if (map != null) {
            //キーをstring→intに変換
            this.CompletedMissionMap = new Dictionary<int, bool>();

            foreach (KeyValuePair<string,bool> pair in map) {
                // int.Parse throws on a key that is not a whole number, which aborts Initialize
                // partway with the earlier fields already set.
                int key = int.Parse(pair.Key);
                // Add throws if two keys parse to the same number, such as "1" and "01".
                this.CompletedMissionMap.Add(key, pair.Value);
            }
        }
    }

    /// <summary>
    /// カードイベント情報マップを設定。
    /// </summary>
    /// <param name="dictionary">データ</param>
    void SetCardEventInfoMap(IDictionary dictionary) {
        Dictionary<string, IDictionary> map = dictionary.Dictionary<IDictionary>(ValueKey.CardEventInfoMap);

        if (map != null) {
            // A fresh dictionary replaces any earlier one, so calling Initialize again does not
            // keep cards from the previous data.
            this.CardEventInfoMap = new Dictionary<int, CardEventInfo>();

            foreach (KeyValuePair<string, IDictionary> pair in map) {
                // Unlike the mission map, the indexer lets a later key that parses to the same
                // number replace the earlier entry.
                this.CardEventInfoMap[int.Parse(pair.Key)] = new CardEventInfo(pair.Value);
            }
        }
    }
    #endregion
}
