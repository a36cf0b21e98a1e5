/*
 * Modal view that loads its prefab from Resources on every Prefab access and forwards a jewel
 * count map to its view model.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestJewelInfoView : ModalView {

    [SerializeField] private JewelInfoViewModel jewelInfoViewModel;

    public static GameObject Prefab {
        get {
            return Resources.Load<GameObject>("Prefabs/Quest/QuestJewelInfoView");
        }
    }

	public void SetJewelsCountMap(Dictionary<Jewel.Type, int> jewelsCountMap) {
		jewelInfoViewModel.SetJewelsCountMap(jewelsCountMap);
	}
		
}
