/*
 * After the base class binds the event, loads the background texture through the lazy path and
 * fills the period label with the end date and zero-filled time in the localized end-date format.
 */
using static AppLocalization;
using GameKit;
using UnityEngine;

public class CollaboEventViewModel : CollaboEventViewModelBase
{
    [SerializeField]
    private UITexture backgroundTexture;

    [SerializeField]
    private UILabel PeriodLabel;

    protected override void AfterBindEntityToView()
    {
        backgroundTexture.TrySetTextureLazy(assetDictionary, entity.BackgroundTextureAssetCode);
        PeriodLabel.TrySetText(string.Format(Dictionary.EventEndDateFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(entity.EndedAt), TextUtil.DateTimeFormatHHmmZeroFill(entity.EndedAt)));
    }
}
