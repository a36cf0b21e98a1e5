/**
 * rookie_mission_card_levelsマスタデータ、1行を表すEntityクラス
 */
public class RookieMissionCardLevel : RookieMissionCardLevelBase {
}
