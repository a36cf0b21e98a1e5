/*
 * Lays out one item per unit in a centering scroll view and keeps an arrow button in step with the
 * centered position. Initialize creates the items and centers the one chosen by initialUnitTypeId.
 * It then hooks scroll changes to the arrow update and binds the arrows to page the view back and
 * forth. CurrentItem reads whichever item the scroll view currently centers.
 */
using GameKit;
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestUnitScrollView : MonoBehaviour
{
    [SerializeField]
    private LimitedCenteringScrollView scrollView;

    [SerializeField]
    private QuestUnitScrollViewItem questUnitScrollViewItemPrefab;

    [SerializeField]
    private ArrowButton arrowButton;

    public QuestUnitScrollViewItem CurrentItem
    {
        get
        {
            // Returns null when nothing is centered, for example before Initialize has run.
            UIWidget widget = this.scrollView.CurrentCenterItem;
            if (widget == null || widget.gameObject == null)
            {
                return null;
            }
            return ComponentUtil.GetComponent<QuestUnitScrollViewItem>(widget.gameObject);
        }
    }

    public void Initialize(List<Unit> units, Dictionary<string, Asset> assetDictionary, Action<Unit> onClick, int initialUnitTypeId, int excludedCharacterId)
    {
        List<UIWidget> questUnitScrollViewItems = new List<UIWidget>();
        foreach (Unit unit in units)
        {
            Unit localUnit = unit;

            GameObject questUnitScrollViewItemObject =
                GameObjectUtil.CreateGameObject(this.questUnitScrollViewItemPrefab.gameObject, this.gameObject);
            QuestUnitScrollViewItem questUnitScrollViewItem = ComponentUtil.GetComponent<QuestUnitScrollViewItem>(questUnitScrollViewItemObject);
            // Every item receives the same click callback and the same excluded character id.
            questUnitScrollViewItem.Initialize(localUnit, assetDictionary, onClick, excludedCharacterId);
            questUnitScrollViewItems.Add(questUnitScrollViewItem.GetComponent<UIWidget>());
        }

        // initialUnitTypeId is one-based, so 1 centers the first unit's item and 3 the third; it
        // must lie between 1 and units.Count.
        this.scrollView.Initialize(questUnitScrollViewItems, questUnitScrollViewItems[initialUnitTypeId - 1]);
        // On every scroll move the arrows get the centered index and the unit count, for example
        // index 0 of 4 at the left end.
        this.scrollView.OnChangeScrollPosition = _rect => {
            this.arrowButton.UpdateByIndex(this.scrollView.CurrentCenterItemIndex, units.Count);
        };

        this.arrowButton.Initialize(OnClickLeftButton, OnClickRightButton);
    }

    public void OnClickLeftButton()
    {
        this.scrollView.PagingPrevious();
    }

    public void OnClickRightButton()
    {
        this.scrollView.PagingNext();
    }
}
