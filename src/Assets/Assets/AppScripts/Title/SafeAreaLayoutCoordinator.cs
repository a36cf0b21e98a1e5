/*
 * Shifts chosen UI objects inward on safe-area devices. Each side's list is offset toward the
 * screen centre by one margin, at most once per component.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// セーフエリアのある端末(ノッチ付きの縦長端末)で、画面端に置いたUIを内側に寄せる
/// </summary>
public class SafeAreaLayoutCoordinator : MonoBehaviour
{
    [SerializeField]
    private List<Transform> leftSideObjects = new List<Transform>();

    [SerializeField]
    private List<Transform> rightSideObjects = new List<Transform>();

    [SerializeField]
    private List<Transform> topSideObjects = new List<Transform>();

    [SerializeField]
    private List<Transform> bottomSideObjects = new List<Transform>();

    /// <summary>
    /// Added to local positions, so it is in the parent's local units.
    /// </summary>
    [SerializeField]
    private float safeAreaMargin = 44.0f;

    /// <summary>
    /// Set on the first effective call so that later calls do nothing.
    /// </summary>
    private bool isCoordinated;

    /// <summary>
    /// 端末に合わせてUIの位置を調整する(何度呼んでも一度だけ調整する)
    /// </summary>
    public void Coordinate()
    {
        // On devices without a safe area the flag stays false and nothing moves.
        if (isCoordinated || !DeviceUtil.IsSafeAreaDevice())
        {
            return;
        }
        // Without this flag a second call would move left-side objects by 88 instead of 44.
        isCoordinated = true;

        Shift(leftSideObjects, new Vector3(safeAreaMargin, 0.0f));
        Shift(rightSideObjects, new Vector3(-safeAreaMargin, 0.0f));
        // Top objects move down and bottom objects move up; null lists and null entries are
        // skipped.
        Shift(topSideObjects, new Vector3(0.0f, -safeAreaMargin));
        Shift(bottomSideObjects, new Vector3(0.0f, safeAreaMargin));
    }

    private static void Shift(List<Transform> targets, Vector3 offset)
    {
        if (targets == null)
        {
            return;
        }
        foreach (var target in targets)
        {
            if (target != null)
            {
                target.localPosition += offset;
            }
        }
    }
}
