/*
 * Result screen whose category button replaces the current controller with MyPageController,
 * passing no parameter and ignoring the completion status.
 */
using System;
using GameKit;
using UnityEngine;

public class BattleResultController : AppPrefabController
{
    public static string PrefabDirPath { get { return "Prefabs/Battle"; } }
    public static string PrefabName { get { return "BattleResultController"; } }

    public void OnClickCategory()
    {
        SingletonGameObject<PrefabControllerActivator>.SharedInstance.Replace<MyPageController>(null, (_status, _controller) => {
        });
    }
}
