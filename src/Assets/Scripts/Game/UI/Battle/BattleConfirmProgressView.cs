/*
 * Loadable confirmation view that shows a battle's turn-by-turn progress by passing the battle and
 * its assets to the embedded BattleProgressView, without remaining-card previews.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleConfirmProgressView : TweenView
{
    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Battle/BattleConfirmProgressView");
        }
    }

    [SerializeField]
    BattleProgressView battleProgressView;

    public void Initialize(BattleProcess battleProcess, Dictionary<string, Asset> assetDictionary)
    {
        battleProgressView.Initialize(battleProcess, assetDictionary);
    }
}
