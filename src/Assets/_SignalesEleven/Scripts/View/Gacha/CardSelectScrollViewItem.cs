/*
 * One row of the card grid, holding up to COLUMN_COUNT cards and filling empty slots with copies
 * of gridGo. SetVisible loads or unloads each card's lazy assets according to the flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class CardSelectScrollViewItem : ScrollViewItem {
    public const int COLUMN_COUNT = 6;

    [SerializeField]
    private GameObject gridGo;
    private List<CardViewModel> cardViewModels;

    public void Initialize(List<CardViewModel> cardViewModels)
    {
        this.cardViewModels = cardViewModels;

        int i = 0;
        foreach(CardViewModel cardViewModel in this.cardViewModels)
        {
            // Columns are 106 units apart, starting at x = -278. Column 0 sits at -278 and column
            // 5 sits at 252.
            cardViewModel.transform.localPosition = new Vector3(i * 106 - 278,0,0);
            cardViewModel.transform.parent = gameObject.transform;
            ++i;
        }

        // With 4 cards, placeholders fill columns 4 and 5. With 6 or more cards none are added,
        // and any cards beyond six continue to the right of x = 252.
        if (cardViewModels.Count < COLUMN_COUNT)
        {
            i = cardViewModels.Count;
            for (; i < COLUMN_COUNT; ++i)
            {
                GameObject clone = GameObjectUtil.CreateGameObject(gridGo, gameObject);
                clone.transform.localPosition = new Vector3(i * 106 - 278, 0, 0);
                clone.transform.parent = gameObject.transform;
            }
        }
    }

    public void SetVisible(bool isItemVisible)
    {
        foreach (CardViewModel cardViewModel in cardViewModels)
        {
            if (isItemVisible)
            {
                cardViewModel.LoadLazyAssets();
            }
            else
            {
                cardViewModel.UnloadLazyAssets();
            }
        }
    }
}
