/*
 * Parses the collaboration event top reply. It fills in the event, the user's event state and the
 * list of missions as entities. It also reads plain values: the quest category and login bonus
 * ids, the BGM asset code, and the mission list title and message. All setters are private, so the
 * values are set once in AfterInitialize.
 */
using System.Collections;
using System.Collections.Generic;

public class CollaboEventTotoTopResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string CollaboEvent = "collabo_event";
        public static readonly string CollaboEventUser = "collabo_event_user";
        public static readonly string CollaboEventMissions = "collabo_event_missions";
        public static readonly string QuestCategoryId = "quest_category_id";
        public static readonly string LoginBonusId = "login_bonus_id";
        public static readonly string BgmAssetCode = "bgm_asset_code";
        public static readonly string MissionListTitle = "mission_list_title";
        public static readonly string MissionListMessage = "mission_list_message";
    }

    public CollaboEventTotoTopResponse()
    {
    }

    public CollaboEvent CollaboEvent
    {
        get;
        private set;
    }

    public CollaboEventUser CollaboEventUser
    {
        get;
        private set;
    }

    public List<CollaboEventMission> CollaboEventMissions
    {
        get;
        private set;
    }

    public int QuestCategoryId
    {
        get;
        private set;
    }

    public int LoginBonusId
    {
        get;
        private set;
    }

    public string BgmAssetCode
    {
        get;
        private set;
    }

    public string MissionListTitle
    {
        get;
        private set;
    }

    public string MissionListMessage
    {
        get;
        private set;
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		// Missions come from the "collabo_event_missions" array, with each element converted to a
		// CollaboEventMission.
		this.CollaboEventMissions = dictionary.ConvertToEntityList<CollaboEventMission>(ValueKey.CollaboEventMissions);
		// The ids are read as ints, and the remaining fields as strings.
		QuestCategoryId = dictionary.Value<int>(ValueKey.QuestCategoryId);
		LoginBonusId = dictionary.Value<int>(ValueKey.LoginBonusId);
		BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
		MissionListTitle = dictionary.Value<string>(ValueKey.MissionListTitle);
		MissionListMessage = dictionary.Value<string>(ValueKey.MissionListMessage);
    }

}
