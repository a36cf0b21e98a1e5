/**
 * rookie_mission_user_levelsマスタデータ、1行を表すEntityクラス
 */
public class RookieMissionUserLevel : RookieMissionUserLevelBase {
}
