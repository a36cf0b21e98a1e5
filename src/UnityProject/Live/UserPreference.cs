/*
 * Copies ExtraGameFirstPlay and ExtraGameFirstBonus into PlayerPrefs under
 * LiveExtraGameController's keys. Each is written only when its key is absent, so a value already
 * stored on the device is never overwritten.
 */
using UnityEngine;


using GameKit;

public class UserPreference : UserPreferenceBase
{
    public void SyncDefaultPlayerPrefs ()
    {
        if (!PlayerPrefs.HasKey(LiveExtraGameController.FirstPlayPrefKey)) {
            PrefUtil.SetBool(LiveExtraGameController.FirstPlayPrefKey, ExtraGameFirstPlay);
        }
        
        if (!PlayerPrefs.HasKey(LiveExtraGameController.FirstBonusPrefKey)) {
            PrefUtil.SetBool(LiveExtraGameController.FirstBonusPrefKey, ExtraGameFirstBonus);
        }
    }
}
