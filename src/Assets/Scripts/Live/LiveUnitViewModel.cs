/*
 * Shows a live unit panel: an idol type tag and label chosen from the idol type, units bound to
 * the configured UnitViewModels by position, and three indicators set by the LP selection.
 * Initialize fills the panel, and SelectLP can be called again and again to update the indicators.
 */
using UnityEngine;
using System.Collections.Generic;

public class LiveUnitViewModel : MonoBehaviour
{
    [SerializeField] private IdolTypeSprite idolType;
    [SerializeField] private UILabel idolTypeLabel;
    [SerializeField] private List<UnitViewModel> unitViewModels;
    [SerializeField] private UISprite unit1AppearSprite;
    [SerializeField] private UISprite unit2AppearSprite;
    [SerializeField] private UISprite unit3AppearSprite;

    public void Initialize(IdolType idolType, List<Unit> units, Dictionary<string, Asset> assets)
    {
        // An idol type other than these three leaves the tag sprite unchanged.
        switch (idolType) {
        case IdolType.Dance:
            this.idolType.ChangeType(IdolTypeSprite.SpriteType.TagTypeDance);
            break;
        case IdolType.Vocal:
            this.idolType.ChangeType(IdolTypeSprite.SpriteType.TagTypeVocal);
            break;
        case IdolType.Perf:
            this.idolType.ChangeType(IdolTypeSprite.SpriteType.TagTypePerformance);
            break;
        }

        // The label is optional. When the type matches none of the cases, the text falls back to
        // the Dance wording.
        if (idolTypeLabel != null) {
            string idolText = AppLocalization.Dictionary.LiveDanceUnit;
            switch (idolType) {
            case IdolType.Dance:
                idolText = AppLocalization.Dictionary.LiveDanceUnit;
                break;
            case IdolType.Vocal:
                idolText = AppLocalization.Dictionary.LiveVocalUnit;
                break;
            case IdolType.Perf:
                idolText = AppLocalization.Dictionary.LivePerformanceUnit;
                break;
            }
            idolTypeLabel.text = idolText;
        }

        // Units are bound by position. With 2 units and 3 view models, the third view model is not
        // bound again and keeps whatever it showed before; units beyond the view model count are
        // ignored.
        int index = 0;
        foreach(var unitViewModel in unitViewModels) {
            if(units.Count > index) {
                unitViewModel.BindEntityToView(assets, units[index]);
            }
            index++;

        }
    }

    public void SelectLP(RaidLive.UseLPType lpType) {
        // All three are reset to standby first, so moving from Three to One leaves only unit 1
        // ready.
        unit1AppearSprite.spriteName = "img_unit_standby";
        unit2AppearSprite.spriteName = "img_unit_standby";
        unit3AppearSprite.spriteName = "img_unit_standby";


        // Ready indicators fill in order from unit 1. Any other value leaves all three on standby.
        switch(lpType) {
        case RaidLive.UseLPType.One:
            unit1AppearSprite.spriteName = "img_unit_ready";
            break;
        case RaidLive.UseLPType.Two:
            unit1AppearSprite.spriteName = "img_unit_ready";
            unit2AppearSprite.spriteName = "img_unit_ready";
            break;
        case RaidLive.UseLPType.Three:
                unit1AppearSprite.spriteName = "img_unit_ready";
                unit2AppearSprite.spriteName = "img_unit_ready";
                unit3AppearSprite.spriteName = "img_unit_ready";
            break;
        }
    }

}
