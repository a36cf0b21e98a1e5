/*
 * Keeps a list of tab items with at most one focused, and routes every focus change through the
 * onWillChangeFocus gate passed to Initialize. Clicks on items, MoveNextTab and MovePreviousTab
 * all end in ChangeFocus, which hands the gate the target tab and an approval callback. Only when
 * that callback receives true are the items' focus states and CurrentFocusedIndex updated. The
 * gate may answer later, so focus can change after ChangeFocus has returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TabBar : MonoBehaviour
{
    List<TabBarItem> tabItems;
    public List<TabBarItem> TabItems
    {
        get { return tabItems; }
    }

    int currentFocusedIndex;
    public int CurrentFocusedIndex
    {
        get { return currentFocusedIndex; }
    }

    Action<TabBarItem, Action<bool>> onWillChangeFocus;

    public void MoveNextTab()
    {
        // With one tab or none there is nothing to move to.
        if(ListUtil.IsNullOrEmpty(tabItems) || tabItems.Count == 1)
        {
            return;
        }

        // Wraps around: with 3 tabs, index 2 moves to 0.
        if(currentFocusedIndex >= tabItems.Count - 1)
        {
            ChangeFocus(0);
        }
        else
        {
            ChangeFocus(currentFocusedIndex + 1);
        }
    }

    public void MovePreviousTab()
    {
        if(ListUtil.IsNullOrEmpty(tabItems) || tabItems.Count == 1)
        {
            return;
        }

        // With 3 tabs, index 0 wraps to 2.
        if(currentFocusedIndex <= 0)
        {
            ChangeFocus(tabItems.Count - 1);
        }
        else
        {
            ChangeFocus(currentFocusedIndex - 1);
        }
    }

    public void Initialize(List<TabBarItem> tabItems, int initialSelectedTabIndex, Action<TabBarItem, Action<bool>> onWillChangeFocus)
    {
        // On a null or empty list nothing is stored, so later calls see no tabs.
        if(ListUtil.IsNullOrEmpty(tabItems))
        {
            return;
        }

        this.tabItems = tabItems;
        // Set before the gate answers, so if the initial focus is refused CurrentFocusedIndex
        // still reports this index.
        currentFocusedIndex = initialSelectedTabIndex;
        this.onWillChangeFocus = onWillChangeFocus;

        foreach(var item in tabItems)
        {
            item.Initialize(OnClickTab);
        }

        ChangeFocus(initialSelectedTabIndex);
    }

    public void ChangeFocus(int index)
    {
        // Out-of-range indexes are ignored without asking the gate.
        if(!ListUtil.IsIndexInside(tabItems, index))
        {
            return;
        }

        onWillChangeFocus(tabItems[index], (_result) =>
        {
            if(_result)
            {
                for(int i = 0; i < tabItems.Count; i++)
                {
                    tabItems[i].ChangeFocus(i == index);
                }
                currentFocusedIndex = index;
            }
        });
    }

    /// <summary>
    /// Finds the clicked item by reference and focuses its index.
    /// </summary>
    void OnClickTab(TabBarItem target)
    {
        for(int i = 0; i < tabItems.Count; i++)
        {
            if(tabItems[i] == target)
            {
                ChangeFocus(i);
                break;
            }
        }
    }
}
