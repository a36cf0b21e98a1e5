/*
 * Holds only the prefab location of the battle screen.
 */
using GameKit;

public class BattleController : AppPrefabController
{
    public static string PrefabDirPath { get { return "Prefabs/Battle"; } }
    public static string PrefabName { get { return "BattleController"; } }
}
