/*
 * Holds a UserSetting and redraws on each assignment. Only the Introduction label is written; the
 * other labels are not set here.
 */
using UnityEngine;

public class UserSettingViewModel : MonoBehaviour
{
    [SerializeField]
    UILabel UserId;

    [SerializeField]
    UILabel Introduction;

    [SerializeField]
    UILabel Bgm;

    [SerializeField]
    UILabel Se;

    [SerializeField]
    UILabel Rotation;

    [SerializeField]
    UILabel PowerSaving;

    UserSetting userSetting;
    public UserSetting UserSetting
    {
        get { return userSetting; }
        set
        {
            userSetting = value;
            update();
        }
    }

    /// <summary>
    /// Assigning null to UserSetting makes this throw when it reads Introduction.
    /// </summary>
    void update()
    {
        Introduction.SetText(userSetting.Introduction);
    }
}
