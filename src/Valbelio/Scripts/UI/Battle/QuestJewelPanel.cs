/*
 * Shows the jewel totals per stat: point jewels as plain numbers and the large S/M/L jewels as one
 * summed badge per colour. jewelsCountMap holds what is displayed. droppedJewelsCountMap records
 * how many jewels the drop animation has started, which callers feed in through StartDropJewel. In
 * a typical cycle, UpdateViewWithoutDroppedJewels shows totals minus this turn's drops.
 * FinishDropJewel and AddPoint then add the jewels back as they land, and
 * ApplyRamainingDroppedJewels tops up any shortfall.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class QuestJewelPanel : MonoBehaviour {

	[SerializeField] private UILabel vocalPointLabel;
	[SerializeField] private UILabel dancePointLabel;
	[SerializeField] private UILabel perfPointLabel;
    [SerializeField] private UISprite vocalJewelCountBatch;
    [SerializeField] private UISprite danceJewelCountBatch;
    [SerializeField] private UISprite perfJewelCountBatch;
	[SerializeField] private UILabel vocalJewelCountLabel;
	[SerializeField] private UILabel danceJewelCountLabel;
	[SerializeField] private UILabel perfJewelCountLabel;
    [SerializeField] private UISprite vocalJewelSprite;
    [SerializeField] private UISprite danceJewelSprite;
    [SerializeField] private UISprite perfJewelSprite;

    /// <summary>
    /// Compared in FinishDropJewel, so that drops launched for a different day are not counted.
    /// Initialize leaves this value unchanged.
    /// </summary>
    private int day;
    private Dictionary<Jewel.Type, int> jewelsCountMap;

    private Dictionary<Jewel.Type, int> droppedJewelsCountMap;

    /// <summary>
    /// The caller's dictionary is stored itself, not copied, so later additions also change the
    /// caller's map.
    /// </summary>
    public void Initialize(Dictionary<Jewel.Type, int> totalJewelCountMap) {
        vocalJewelSprite.gameObject.SetActive(true);
        danceJewelSprite.gameObject.SetActive(true);
        perfJewelSprite.gameObject.SetActive(true);

        droppedJewelsCountMap = new Dictionary<Jewel.Type, int>();
        // Every enum value starts at zero, so StartDropJewel can use += on any type without a
        // missing-key error.
        foreach(Jewel.Type type in Enum.GetValues(typeof(Jewel.Type))) {
            droppedJewelsCountMap.Add(type, 0);
        }

        jewelsCountMap = totalJewelCountMap;

        UpdatePointJewels();
        UpdateLargeJewels();
    }

	/// <summary>
	/// Example: total BlueS 5 with chain maps {BlueS:2} and {BlueS:1} shows 2. The 3 dropped jewels
	/// are added back as their animations finish.
	/// </summary>
	public void UpdateViewWithoutDroppedJewels(int day, Dictionary<Jewel.Type, int> totalJewelCountMap, List<Dictionary<Jewel.Type, int>> chainCountJewelsMaps) {
        this.day = day;

        droppedJewelsCountMap = new Dictionary<Jewel.Type, int>();
        foreach (Jewel.Type type in Enum.GetValues(typeof(Jewel.Type))) {
            droppedJewelsCountMap.Add(type, 0);
        }

		jewelsCountMap = JewelsCountMapWithoutDroppedJewels(totalJewelCountMap, chainCountJewelsMaps);

		UpdatePointJewels();
		UpdateLargeJewels();
	}

    /// <summary>
    /// For each type with started drops, the expected count is summed over the chain maps and any
    /// shortfall is added. Example: 2 drops started, 3 expected, so 1 is added. Types with no
    /// started drops are skipped even if the chains list them.
    /// </summary>
    public void ApplyRamainingDroppedJewels(List<Dictionary<Jewel.Type, int>> chainCountJewelsMaps) {

        foreach (Jewel.Type type in Enum.GetValues(typeof(Jewel.Type))) {
            int droppedCount = droppedJewelsCountMap[type];
            if (droppedCount > 0) {
                int requiredCount = 0;
                foreach (Dictionary<Jewel.Type, int> dic in chainCountJewelsMaps) {
                    if (dic.ContainsKey(type)) {
                        requiredCount += dic[type];
                    }
                }
                if (droppedCount < requiredCount) {
                    AddJewel(type, requiredCount - droppedCount);
                }
            }
        }
        UpdatePointJewels();
		UpdateLargeJewels();
    }
		
	private Dictionary<Jewel.Type, int> JewelsCountMapWithoutDroppedJewels(Dictionary<Jewel.Type, int> totalJewelsCountMap, List<Dictionary<Jewel.Type, int>> chainCountJewelsMaps) {
		Dictionary<Jewel.Type, int> jewelsCountMap = new Dictionary<Jewel.Type, int>();
		foreach (Jewel.Type type in Enum.GetValues(typeof(Jewel.Type))) {
			// Only types in the total map are kept; types that appear only in the chain maps are
			// ignored. The result can go negative if the chains exceed the total.
			if (totalJewelsCountMap.ContainsKey(type)) {
				jewelsCountMap.Add(type, totalJewelsCountMap[type]);

				foreach(Dictionary<Jewel.Type, int> dropJewelsCountMap in chainCountJewelsMaps) {
					if (dropJewelsCountMap.ContainsKey(type)) {
						jewelsCountMap[type] -= dropJewelsCountMap[type];
					}
				}
			}
		}
		return jewelsCountMap;
	}

    private void UpdatePointJewels() {
        vocalPointLabel.SetText(GetJewelCount(Jewel.Type.BlueSS));
        dancePointLabel.SetText(GetJewelCount(Jewel.Type.RedSS));
        perfPointLabel.SetText(GetJewelCount(Jewel.Type.YellowSS));
    }

    /// <summary>
    /// Sums the S, M and L counts per colour, then shows each badge only when its sum is above
    /// zero; the number label is set either way.
    /// </summary>
    private void UpdateLargeJewels() {

		int vocalTotal = GetJewelCount(Jewel.Type.BlueS);
		vocalTotal += GetJewelCount(Jewel.Type.BlueM);
		vocalTotal += GetJewelCount(Jewel.Type.BlueL);

		int danceTotal = GetJewelCount(Jewel.Type.RedS);
		danceTotal += GetJewelCount(Jewel.Type.RedM);
		danceTotal += GetJewelCount(Jewel.Type.RedL);

		int perfTotal = GetJewelCount(Jewel.Type.YellowS);
		perfTotal += GetJewelCount(Jewel.Type.YellowM);
		perfTotal += GetJewelCount(Jewel.Type.YellowL);
        
        vocalJewelCountBatch.gameObject.SetActive(vocalTotal > 0);
        danceJewelCountBatch.gameObject.SetActive(danceTotal > 0);
        perfJewelCountBatch.gameObject.SetActive(perfTotal > 0);

        vocalJewelCountLabel.SetText(vocalTotal);
        danceJewelCountLabel.SetText(danceTotal);
        perfJewelCountLabel.SetText(perfTotal);
    }
		
    /// <summary>
    /// Point jewels only refresh the point labels, and large jewels only refresh the badges, so
    /// each path redraws just what it changed.
    /// </summary>
    public void AddPoint(Jewel.Type type, int count) {
        AddJewelCount(type, count);

        UpdatePointJewels();
    }

    private void AddJewel(Jewel.Type type, int count) {
		AddJewelCount(type, count);

		UpdateLargeJewels();
    }

    /// <summary>
    /// Needs droppedJewelsCountMap, which is created by Initialize or
    /// UpdateViewWithoutDroppedJewels.
    /// </summary>
    public void StartDropJewel(Jewel.Type type, int count) {
        droppedJewelsCountMap[type] += count;
    }

    /// <summary>
    /// A drop that finishes after the day has changed is dropped silently here, without adding
    /// anything.
    /// </summary>
    public void FinishDropJewel(Jewel.Type type, int count, int day) {
        if (this.day == day) {
            AddJewel(type, count);
        }
    }

	public void OnClickDetailButton() {

	}

	private void AddJewelCount(Jewel.Type type, int count) {
		if (jewelsCountMap.ContainsKey(type)) {
			jewelsCountMap[type] += count;
		} else {
			jewelsCountMap.Add(type, count);
		}
	}

	private int GetJewelCount(Jewel.Type type) {
		if (jewelsCountMap.ContainsKey(type)) {
			return jewelsCountMap[type];
		}
		return 0;
	}

}
