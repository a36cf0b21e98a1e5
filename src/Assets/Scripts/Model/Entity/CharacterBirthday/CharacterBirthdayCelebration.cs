/*
 * Adds a motion type and a motion number for a birthday celebration, both read in AfterInitialize.
 */
using System.Collections;
using GameKit;

public partial class CharacterBirthdayCelebration : CharacterBirthdayCelebrationBase
{
    private class ValueKey
    {
        public static readonly string SsMotionType = "ss_motion_type";
        public static readonly string SsMotionNumber = "ss_motion_number";
    }

    public MiniCharacterView.MotionType SsMotionType { get; private set; }
    public int SsMotionNumber { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        // The entry is requested directly as MiniCharacterView.MotionType, so its conversion to
        // the enum is left to Value<T>.
        SsMotionType = dictionary.Value<MiniCharacterView.MotionType>(ValueKey.SsMotionType);
        SsMotionNumber = dictionary.Value<int>(ValueKey.SsMotionNumber);
    }
}
