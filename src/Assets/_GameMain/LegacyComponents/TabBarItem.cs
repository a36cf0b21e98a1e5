/*
 * Base tab item: while focused its click collider is off, so a focused tab cannot be clicked
 * again, and subclasses restyle themselves in OnChangeFocus.
 */
using System;
using UnityEngine;

public class TabBarItem : MonoBehaviour
{
    [SerializeField]
    Collider clickCollider;

    Action<TabBarItem> onClick;

    public void Initialize(Action<TabBarItem> onClick)
    {
        this.onClick = onClick;
    }

    public void ChangeFocus(bool focus)
    {
        clickCollider.enabled = !focus;
        OnChangeFocus(focus);
    }

    public virtual void OnChangeFocus(bool focus)
    {
    }

    /// <summary>
    /// Passes this item to the callback from Initialize; before Initialize it does nothing.
    /// </summary>
    void OnClick()
    {
        if(onClick != null)
        {
            onClick(this);
        }
    }
}
