/*
 * Mini character motion setting: Initialize reads a motion type id, cast to
 * MiniCharacterView.MotionType, and a motion number.
 */
using System.Collections;
using GameKit;

public class MiniCharacterMotionSetting : IEntity
{
    #region Property
    public MiniCharacterView.MotionType MotionType { get; set; }
    public int MotionNumber { get; set; }
    #endregion

    #region Implement IEntity
    public void Initialize(IDictionary dictionary)
    {
        // The cast does no range check, so ids outside the enum pass through unchanged.
        MotionType = (MiniCharacterView.MotionType)dictionary.Value<int>(ValueKey.MotionTypeId);
        MotionNumber = dictionary.Value<int>(ValueKey.MotionNumber);
    }
    #endregion

    #region Inner classes
    /// <summary>
    /// Protected so subclasses can read these key names.
    /// </summary>
    protected class ValueKey
    {
        #region Key names
        public static readonly string MotionTypeId = "motion_type_id";
        public static readonly string MotionNumber = "motion_number";
        #endregion
    }
    #endregion
}
