/*
 * Exposes only the prefab location and name for the circle settings screen.
 */
using GameKit;
using UnityEngine;

public class CircleSettingController : AppPrefabController
{
    public static string PrefabDirPath { get { return "Prefabs/Circle"; } }
    public static string PrefabName { get { return "CircleSettingController"; } }
}
