/*
 * Copies another GameObject's active-in-hierarchy state onto this object's children in every
 * LateUpdate. This object itself stays active so that it keeps running. Bind applies the state at
 * once, and UnBind stops following and leaves the children as they are.
 */
using UnityEngine;

/// <summary>
/// 別のレイヤーにある GameObject の表示・非表示に、毎フレーム自分の中身 (子) の表示を合わせる
/// 自分自身は動き続けるように有効のままにする
/// </summary>
public class ActivationBinder : MonoBehaviour
{
    private GameObject target;
    private bool isBound;
    /// <summary>
    /// The last state applied to the children. Bind resets it to null so the next Follow applies
    /// even when the state seems unchanged.
    /// </summary>
    private bool? lastActive;

    public void Bind(GameObject target)
    {
        this.target = target;
        isBound = true;
        lastActive = null;
        Follow();
    }

    public void UnBind()
    {
        target = null;
        isBound = false;
    }

    void LateUpdate()
    {
        Follow();
    }

    private void Follow()
    {
        if (!isBound)
        {
            return;
        }
        // 対象が破棄されたら非表示
        var active = target != null && target.activeInHierarchy;
        // Children are updated only when the target's state changes. Children toggled elsewhere in
        // between are not reset until the next change.
        if (lastActive == active)
        {
            return;
        }
        lastActive = active;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf != active)
            {
                child.gameObject.SetActive(active);
            }
        }
    }
}
