/*
 * Parses the reply for a character's birthday present room. AfterInitialize converts the birthday
 * entry to an entity and reads the present point, the background and animation asset codes, and
 * the animation name. It also reads the mini-character motion type and number. All setters are
 * private, so each value is filled in once, when the response is initialized.
 */
using System.Collections;

public class CharacterBirthdayPresentRoomResponse : ServerResponse
{
    public CharacterBirthdayPresentRoomResponse()
    {
    }



    public CharacterBirthday CharacterBirthday
    {
        get;
        private set;
    }

    public int CharacterBirthdayPresentPoint
    {
        get;
        private set;
    }

    public string BackgroundAssetCode
    {
        get;
        private set;
    }

    public string AnimationAssetCode
    {
        get;
        private set;
    }

    public string AnimationName
    {
        get;
        private set;
    }

    public MiniCharacterView.MotionType SsMotionType
    {
        get;
        private set;
    }

    public int SsMotionNumber
    {
        get;
        private set;
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        CharacterBirthday = dictionary.ConvertToEntity<CharacterBirthday>(ValueKey.CharacterBirthday);
        CharacterBirthdayPresentPoint = dictionary.Value<int>(ValueKey.CharacterBirthdayPresentPoint);
        BackgroundAssetCode = dictionary.Value<string>(ValueKey.BackgroundAssetCode);
        AnimationAssetCode = dictionary.Value<string>(ValueKey.AnimationAssetCode);
        AnimationName = dictionary.Value<string>(ValueKey.AnimationName);
        // The motion type is read straight into the MiniCharacterView.MotionType enum, so the
        // reply's value must map to one of its members.
        SsMotionType = dictionary.Value<MiniCharacterView.MotionType>(ValueKey.SsMotionType);
        SsMotionNumber = dictionary.Value<int>(ValueKey.SsMotionNumber);
    }

    /// <summary>
    /// JSON keys, one per property; "ss_motion_type" and "ss_motion_number" feed the two motion
    /// properties.
    /// </summary>
    private class ValueKey
    {
        public static readonly string CharacterBirthday = "character_birthday";
        public static readonly string CharacterBirthdayPresentPoint = "character_birthday_present_point";
        public static readonly string BackgroundAssetCode = "background_asset_code";
        public static readonly string AnimationAssetCode = "animation_asset_code";
        public static readonly string AnimationName = "animation_name";
        public static readonly string SsMotionType = "ss_motion_type";
        public static readonly string SsMotionNumber = "ss_motion_number";
    }
}
