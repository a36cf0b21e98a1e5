/*
 * Shows managed heap size on a label, updated on show and then about once a second.
 */
using System;
using UnityEngine;

/// <summary>
/// デバッグビルドで画面に使用メモリ量を表示する
/// </summary>
public class MemoryInfoView : UILayerView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Common/MemoryInfoView"); }
    }

    private const float UpdateInterval = 1.0f;

    [SerializeField]
    private UILabel memoryLabel;

    private float elapsedTime;

    protected override void show()
    {
        UpdateLabel();
    }

    private void Update()
    {
        elapsedTime += Time.deltaTime;
        // Resetting to zero drops the overshoot, so updates drift slightly later than once a
        // second.
        if (elapsedTime >= UpdateInterval)
        {
            elapsedTime = 0.0f;
            UpdateLabel();
        }
    }

    private void UpdateLabel()
    {
        if (memoryLabel == null)
        {
            return;
        }
        // GetTotalMemory(false) counts only the managed heap and does not force a collection.
        // 52,428,800 bytes shows as "Mem 50.0MB".
        float usedMegaBytes = GC.GetTotalMemory(false) / (1024.0f * 1024.0f);
        memoryLabel.text = string.Format("Mem {0:0.0}MB", usedMegaBytes);
    }
}
