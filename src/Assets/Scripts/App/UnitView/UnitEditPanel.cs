/*
 * Drives the unit editing screen. It shows a unit's idol type, its points per type and in total,
 * its active skill count, leader mark and name, and fills the fixed list of card slots. Initialize
 * does all of this from one Unit and keeps that unit for the skill detail modal. The owner sets
 * OnClickUnitCardListItem, OnSaveUnit and OnAutoUnit; the save and auto buttons call the latter
 * two when they are set. Update keeps the name hint visible while the name field is empty.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class UnitEditPanel : MonoBehaviour
{
    [SerializeField]
    public List<UnitCardListItem> UnitCardListItems;

    [SerializeField]
    private UISprite idolTypeSprite;

    [SerializeField]
    private UILabel unitIdolTypePoint;

    [SerializeField]
    private UILabel totalPoint;

    [SerializeField]
    private UILabel dancePoint;

    [SerializeField]
    private UILabel vocalPoint;

    [SerializeField]
    private UILabel perfPoint;

    [SerializeField]
    private UISprite skillBadge;

    [SerializeField]
    private UILabel skillBadgeLabel;

    [SerializeField]
    private GameObject leaderMark;

    [SerializeField]
    private InputExtentionConsiderWebGL nameInput;

    [SerializeField]
    private UILabel nameHint;

    [SerializeField]
    private UIButton autoUnitButton;

    [SerializeField]
    private UIButton saveUnitButton;

    /// <summary>
    /// The unit from the last Initialize; the skill detail button opens its modal with this unit.
    /// </summary>
    private Unit unit;

    public string UnitName
    {
        get
        {
            // Null when the panel has no name field.
            if (this.nameInput != null) { return this.nameInput.InputValue; }
            return null;
        }
    }

    /// <summary>
    /// Read once per Initialize and passed to every card slot, so it must be assigned before
    /// Initialize; a later assignment does not reach items already set up.
    /// </summary>
    public System.Action<UnitCardListItem> OnClickUnitCardListItem { get; set; }

    public System.Action OnSaveUnit { get; set; }

    public System.Action OnAutoUnit { get; set; }

    public UIButton AutoUnitButton { get { return autoUnitButton; } }

    public UIButton SaveUnitButton { get { return saveUnitButton; } }

    public void Initialize(Unit unit, Dictionary<string, Asset> assetDictionary, CardInfoDisplayTypeSwitcher.CardInfoDisplayType currentCardInfoDisplayType)
    {
        this.unit = unit;

        // Each point label below is optional and shows "---" for a value of zero; for example, a
        // unit with no vocal points shows "---" next to vocal.
        if (this.idolTypeSprite != null)
        {
            this.idolTypeSprite.spriteName = this.GetIdolTypeSpriteName(unit.IdolType);
        }
        if (this.unitIdolTypePoint != null)
        {
            int idolTypePoint = unit.IdolTypePoint();
            if (idolTypePoint == 0)
            {
                this.unitIdolTypePoint.TrySetText("---");
            }
            else
            {
                this.unitIdolTypePoint.TrySetText(TextUtil.NumberFormat(idolTypePoint));
            }
        }
        if (this.totalPoint != null)
        {
            int idolTypePoint = unit.UnitPoint();
            if (idolTypePoint == 0)
            {
                this.totalPoint.TrySetText("---");
            }
            else
            {
                this.totalPoint.TrySetText(TextUtil.NumberFormat(idolTypePoint));
            }
        }

        if (this.dancePoint != null)
        {
            int danceValue = unit.IdolTypePoint(IdolType.Dance);

            if (danceValue == 0)
            {
                this.dancePoint.TrySetText("---");
            }
            else
            {
                this.dancePoint.TrySetText(TextUtil.NumberFormat(danceValue));
            }
        }

        if (this.vocalPoint != null)
        {
            int vocalValue = unit.IdolTypePoint(IdolType.Vocal);

            if (vocalValue == 0)
            {
                this.vocalPoint.TrySetText("---");
            }
            else
            {
                this.vocalPoint.TrySetText(TextUtil.NumberFormat(vocalValue));
            }
        }

        if (this.perfPoint != null)
        {
            int perfValue = unit.IdolTypePoint(IdolType.Perf);

            if (perfValue == 0)
            {
                this.perfPoint.TrySetText("---");
            }
            else
            {
                this.perfPoint.TrySetText(TextUtil.NumberFormat(perfValue));
            }
        }

        UpdateUnitSkill(this.unit);

        int i = 0;
        foreach (UnitCardListItem unitCardItem in this.UnitCardListItems)
        {
            UserCard userCard = null;
            // Slots past the unit's card count get a null card and render as blank.
            if (i < unit.UserCards.Count)
            {
                userCard = unit.UserCards[i];
            }
            unitCardItem.Initialize(userCard, i, assetDictionary, OnClickUnitCardListItem, currentCardInfoDisplayType);
            i++;
        }

        this.leaderMark.TrySetActive(unit.LeaderUserCard != null);
        if (this.nameInput != null)
        {
            // The hint is hidden here, and from the next frame on Update decides its state.
            this.nameInput.Initialize(unit.Name);
            this.nameHint.TrySetActive(false);
        }
    }

    public void UpdateUnitSkill(Unit unit)
    {
        // The badge shows only with at least one active skill, but its label is set even when the
        // count is zero.
        int cnt = unit.HappeningSkillsCount();
        skillBadgeLabel.TrySetText(cnt.ToString());
        skillBadge.TrySetActive(cnt > 0);
    }

    public void SetSpecialEffects(CardIdSpecialEffectsMap cardIdSpecialEffectsMap)
    {
        // A null or empty list does nothing, and null entries are skipped.
        if (ListUtil.IsNullOrEmpty(UnitCardListItems))
        {
            return;
        }
        foreach (UnitCardListItem UnitCardListItem in UnitCardListItems)
        {
            if (UnitCardListItem != null)
            {
                UnitCardListItem.SetSpecialEffect(cardIdSpecialEffectsMap);
            }
        }
    }

    private string GetIdolTypeSpriteName(IdolType idolType)
    {
        switch (idolType)
        {
            case IdolType.Dance:
                return "text_l_Da";
            case IdolType.Vocal:
                return "text_l_Vo";
            case IdolType.Perf:
                return "text_l_Pf";
        }

        // Types other than the three listed give an empty sprite name.
        return string.Empty;
    }

    public void OnClickUnitSkillButton()
    {
        // Opens the modal on layer ModalLayerL1 under the parent controller and shows the stored
        // unit's skills.
        UnitSkillDetailView unitSkillDetailView = this.ParentController().PresentModalView<UnitSkillDetailView>(UnitSkillDetailView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
        unitSkillDetailView.Initialize(unit);
    }

    public void OnClickSaveButton()
    {
        // Does nothing until the owner assigns OnSaveUnit; the auto button works the same way with
        // OnAutoUnit.
        if (OnSaveUnit != null)
        {
            OnSaveUnit();
        }
    }

    public void OnClickAutoButton()
    {
        if (OnAutoUnit != null)
        {
            OnAutoUnit();
        }
    }

    public void OnClickChangeCardInfoDisplayType(CardInfoDisplayTypeSwitcher.CardInfoDisplayType type)
    {
        // Changes the display mode of every slot without rebuilding it.
        foreach (UnitCardListItem unitCardListItems in this.UnitCardListItems)
        {
            if (unitCardListItems != null)
            {
                unitCardListItems.CurrentCardInfoDisplayType = type;
            }
        }
    }

    private void Update()
    {
        if (this.nameInput != null)
        {
            // Runs every frame, showing the hint while the name field holds no characters.
            this.nameHint.TrySetActive(this.nameInput.InputValue.Length <= 0);
        }
    }
}
