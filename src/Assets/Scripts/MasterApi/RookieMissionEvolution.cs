/**
 * rookie_mission_evolutionsマスタデータ、1行を表すEntityクラス
 */
public class RookieMissionEvolution : RookieMissionEvolutionBase {
}
