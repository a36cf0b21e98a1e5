/*
 * Pairs tabs and pages by list index and starts on tab 0.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class TabSwitchingPageView : MonoBehaviour
{
    [SerializeField]
    TabBar tabBar;
    [SerializeField]
    List<TabBarItem> tabs;
    [SerializeField]
    List<GameObject> pages;

    public void Initialize()
    {
        tabBar.Initialize(tabs, 0, (tab, completion) =>
        {
            // Hides every page, then shows the page whose index holds the requested tab in tabs.
            // For tab index 1, only pages[1] ends active, and pages past the tab count stay
            // hidden. The request is approved at once.
            for(int i = 0; i < pages.Count; i++)
            {
                UIUtil.TrySetActive(pages[i], false);
                if(ListUtil.IsIndexInside(tabs, i) && tabs[i] == tab)
                {
                    UIUtil.TrySetActive(pages[i], true);
                }
            }
            completion(true);
        });
    }
}
