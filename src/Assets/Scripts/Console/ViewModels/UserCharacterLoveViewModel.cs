/*
 * After the base binding, shows a character's love rank progress: the current point, the rank's
 * max point through a localized format, and a bar filled to current over max.
 */
using UnityEngine;

public class UserCharacterLoveViewModel : UserCharacterLoveViewModelBase
{
    [SerializeField]
    UILabel currentPoint;

    [SerializeField]
    UILabel nextPoint;

    [SerializeField]
    UIProgressBar poinRatioBar;

    protected override void AfterBindEntityToView()
    {
        var currentPointValue = entity.CurrentRankPointInfoMap.CurrentPoint;
        var maxPointValue = entity.CurrentRankPointInfoMap.MaxPoint;

        GameKit.UIUtil.TrySetText(currentPoint, currentPointValue);
        GameKit.UIUtil.TrySetText(nextPoint, string.Format(AppLocalization.Dictionary.CharacterLovePointRatioFormat, maxPointValue));

        if(poinRatioBar != null)
        {
            // Float division, so 45 of 100 gives 0.45. A zero MaxPoint gives Infinity or NaN
            // instead of throwing.
            poinRatioBar.value = ((float)currentPointValue) / ((float)maxPointValue);
        }
    }
}
