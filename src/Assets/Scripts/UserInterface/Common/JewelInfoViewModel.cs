/*
 * Shows owned counts per jewel type in a serialized list of labels, and redraws them whenever a
 * new count map is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class JewelInfoViewModel : EntityViewModel
{
    public Dictionary<Jewel.Type, int> JewelsCountMap { get; set; }

    [SerializeField]
    List<UILabel> jewelCounts;

    public void SetJewelsCountMap(Dictionary<Jewel.Type, int> jewelsCountMap)
    {
        this.JewelsCountMap = jewelsCountMap;
        this.BindDataToView();
    }

    protected override void BindDataToView()
    {
        for(int i = 0; i < jewelCounts.Count; i++)
        {
            // Label i shows the Jewel.Type with numeric value i+1, so the first label reads type
            // 1. A type missing from the map throws KeyNotFoundException.
            Jewel.Type type = (Jewel.Type)Enum.Parse(typeof(Jewel.Type),(i+1).ToString());
            jewelCounts[i].SetText(string.Format(AppLocalization.Dictionary.RoadDialogOwnCount, this.JewelsCountMap[type]));
        }
    }
}
