/*
 * Places an icon for each effective item, and then one for each effective factor name, under a
 * base object. Each prefab is loaded from Resources by a path built from the item Id or the factor
 * name. The icons form one row that steps left from the first icon's position.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class QuestEffectiveStateView : MonoBehaviour 
{
    // 1つ目のアイコンがベースになるため、1つ目のアイコンの位置は動かさない。
    private static readonly Vector3 IconPositionDiff = new Vector3(-92f, 0, 0);
    private static readonly string EffectiveItemPrefabPathFormat = "Prefabs/Quest/EffectiveItemIcon/QuestEffectiveItemIcon{0}";
    private static readonly string EffectiveFactorPrefabPathFormat = "Prefabs/Quest/EffectiveFactorIcon/QuestEffectiveFactorIcon{0}";

    [SerializeField]
    private GameObject effectiveStateBase;

	public void Initialize(List<Item> effectiveItems, List<string> effectiveFactorNames)
    {
        int index = 0;
        if (!ListUtil.IsNullOrEmpty(effectiveItems))
        {
            foreach (Item effectiveItem in effectiveItems)
            {
                // The item Id fills the format, so an item with Id 5 loads
                // ".../QuestEffectiveItemIcon5".
                var prefab = Resources.Load(string.Format(EffectiveItemPrefabPathFormat, effectiveItem.Id)) as GameObject;
                var go = GameObjectUtil.CreateGameObject(prefab, effectiveStateBase);
                // index carries over into the factor loop, so factor icons continue the row after
                // the items. Two items and one factor give x = 0, -92 and -184.
                go.transform.localPosition = index * IconPositionDiff;
                index++;
            }
        }
		
		if (!ListUtil.IsNullOrEmpty(effectiveFactorNames))
        {
            foreach (string effectiveFactorName in effectiveFactorNames)
            {
                var prefab = Resources.Load(string.Format(EffectiveFactorPrefabPathFormat, effectiveFactorName)) as GameObject;
                var go = GameObjectUtil.CreateGameObject(prefab, effectiveStateBase);
                go.transform.localPosition = index * IconPositionDiff;
                index++;
            }
        }
	}
}
