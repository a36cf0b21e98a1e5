/*
 * Creates one icon per effective item from a Resources prefab path built from the item id, laying
 * the icons out leftward under effectiveItemBase.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class QuestEffectiveItemView : MonoBehaviour
{
	#region Fields

	private static readonly Vector3 IconPositionDiff = new Vector3(-60f, 0f, 0f);
	private static readonly string EffectiveItemPrefabPathFormat = "Prefabs/Quest/EffectiveItemIcon/QuestEffectiveItemIcon{0}";

	#endregion

	[SerializeField]
	private GameObject effectiveItemBase;

	#region Methods

	public void Initialize(List<Item> effectiveItems)
	{
		if (effectiveItems == null)
		{
			return;
		}

		var count = 0;

		foreach (var effectiveItem in effectiveItems)
		{
			var prefab = Resources.Load(string.Format(EffectiveItemPrefabPathFormat, effectiveItem.Id)) as GameObject;
			var icon = GameObjectUtil.CreateGameObject(prefab, this.effectiveItemBase);
			// Each icon sits 60 units left of the previous one: the third item (count 2) lands at
			// x = -120.
			icon.transform.localPosition = (float)count * IconPositionDiff;
			count++;
		}
	}

	#endregion
}
