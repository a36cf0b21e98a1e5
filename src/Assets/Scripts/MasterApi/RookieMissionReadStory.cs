/**
 * rookie_mission_read_storiesマスタデータ、1行を表すEntityクラス
 */
public class RookieMissionReadStory : RookieMissionReadStoryBase {

}
