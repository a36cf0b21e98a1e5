/*
 * A modal that lists the skills of a unit that take effect, one scroll item per skill, or shows an
 * empty-state title and message when none do. Open it through Prefab, then call Initialize with
 * the unit.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class UnitSkillDetailView : ModalView
{
    [SerializeField]
    private GKUIScrollView scrollView;

    [SerializeField]
    private UILabel noUnitSkillTitle;

    [SerializeField]
    private UILabel noUnitSkillMessage;

    public static GameObject Prefab
    {
        get
        {
            // Loaded from Resources on each read of this property.
            return Resources.Load<GameObject>("Prefabs/Unit/UnitSkillDetailView");
        }
    }

    public void Initialize(Unit unit)
    {
        List<ScrollViewItem> scrollViewItems = new List<ScrollViewItem>();
        foreach (UnitSkill skill in unit.Skills)
        {
            // Skills that do not take effect for this unit are left out of the list.
            if (skill.IsHappened(unit))
            {
                GameObject unitSkillScrollViewItemObj = GameObjectUtil.CreateGameObject(scrollView.ScrollViewItemPrefab, gameObject);
                UnitSkillViewModel unitSkillViewModel = unitSkillScrollViewItemObj.GetComponent<UnitSkillViewModel>();
                unitSkillViewModel.BindEntityToView(skill);
                scrollViewItems.Add(unitSkillScrollViewItemObj.GetComponent<ScrollViewItem>());
            }
        }
        if (scrollViewItems.Count > 0)
        {
            // Starts at the first item and hides the empty-state labels.
            this.scrollView.Initialize(scrollViewItems, 0);
            this.noUnitSkillTitle.gameObject.SetActive(false);
            this.noUnitSkillMessage.gameObject.SetActive(false);
        }
        else
        {
            // With no active skill, the scroll view is not initialized and only the empty-state
            // labels show.
            this.noUnitSkillTitle.gameObject.SetActive(true);
            this.noUnitSkillMessage.gameObject.SetActive(true);
        }
    }
}
