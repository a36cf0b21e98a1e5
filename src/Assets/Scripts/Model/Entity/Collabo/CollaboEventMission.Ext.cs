public partial class CollaboEventMission
{
    public enum MissionType
    {
        InstallApp = 1,
        QuestCompleteRate = 2,
        RoadCompleteRate = 3
    }

    /// <summary>
    /// A plain cast of TypeId: any int converts, and a number outside 1 to 3 yields a MissionType
    /// with no named member, so a switch over Type can meet unnamed values.
    /// </summary>
    public MissionType Type { get { return (MissionType)TypeId; } }

    private class AssetCodeKey
    {
        public static readonly string IconClearedAssetCode = "icon_cleared";
        public static readonly string IconNotClearedAssetCode = "icon_not_cleared";
    }
    public string IconClearedAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.IconClearedAssetCode); } }
    public string IconNotClearedAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.IconNotClearedAssetCode); } }
}
