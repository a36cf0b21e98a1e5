/*
 * Reads a user's collaboration event state: a material group key and three nested maps, and then
 * counts the presents that can be received. The count lives in a private field behind a read-only
 * property and is recomputed only when AfterInitialize runs.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public partial class CollaboEventUser : CollaboEventUserBase
{
    protected class ValueKey
    {
        public static readonly string MaterialGroupKey = "material_group_key";
        public static readonly string MaterialsMap = "materials_map";
        public static readonly string ReceiveButtonStatusMap = "receive_button_status_map";
        public static readonly string MissionAchievementStatusMap = "mission_achievement_status_map";
    }

    private int receivablePresentCount = 0;
    public int ReceivablePresentCount { get { return receivablePresentCount; } }
    public string MaterialGroupKey { get; private set; }

    public MaterialsMap MaterialsMap { get; private set; }
    public ReceiveButtonStatusMap ReceiveButtonStatusMap { get; private set; }
    public AchievementStatusMap MissionAchievementStatusMap { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        MaterialGroupKey = dictionary.Value<string>(ValueKey.MaterialGroupKey);
        MaterialsMap = dictionary.ConvertToEntity<MaterialsMap>(ValueKey.MaterialsMap);
        ReceiveButtonStatusMap = dictionary.ConvertToEntity<ReceiveButtonStatusMap>(ValueKey.ReceiveButtonStatusMap);
        MissionAchievementStatusMap = dictionary.ConvertToEntity<AchievementStatusMap>(ValueKey.MissionAchievementStatusMap);
        SetReceivablePresentCount();
    }

    //　受取可能なものの数
    private void SetReceivablePresentCount()
    {
        const bool notReceivedBonus = true;
        // Returns before the reset when either map is null, so the count keeps its prior value,
        // which is 0 on a new instance; neither map is assigned in this class.
        if (AchievementStatusMap == null || ReceivedBonusMap == null) return;
        receivablePresentCount = 0;
        foreach (KeyValuePair<int, bool> pair in AchievementStatusMap.Map)
        {
            if (pair.Value == false) continue; //　達成してないものはスルー
            // An achieved key counts unless ReceivedBonusMap holds true for it: {3: true} skips
            // key 3, while {3: false} or no entry for 3 adds one.
            var isNotReceivedBonus = ReceivedBonusMap.ContainsKey(pair.Key) && (ReceivedBonusMap[pair.Key] == notReceivedBonus);
            if (!isNotReceivedBonus) receivablePresentCount++;
        }
    }
}
