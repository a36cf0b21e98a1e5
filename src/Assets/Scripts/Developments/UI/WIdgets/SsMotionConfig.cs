/*
 * Reads a motion configuration from a nested IDictionary/IList tree into a name, a version, a
 * scale and two lookup tables. One table maps control IDs to control names, and the other maps
 * motion names to the control ID and animation name that play them. SsMotion uses the first table
 * to match prefabs and the second to choose what to play.
 */
using System.Collections.Generic;
using GameKit;

public class SsMotionConfig
{
    private class ValueKey
    {
        public static readonly string Name = "name";
        public static readonly string Version = "version";
        public static readonly string Scale = "scale";
        public static readonly string Controls = "controls";
        public static readonly string ControlID = "control_id";
        public static readonly string ControlName = "control_name";
        public static readonly string Motions = "motions";
        public static readonly string MotionName = "motion_name";
        public static readonly string AnimationName = "animation_name";
    }

    public string Name { get; private set; }
    public string Version { get; private set; }
    public float Scale { get; private set; }
    public Dictionary<string, string> ControlIDNameMap { get; private set; }
    public Dictionary<string, MotionInfo> MotionNameMotionInfoMap { get; private set; }

    public SsMotionConfig(System.Collections.IDictionary dictionary)
    {
        Name = dictionary.Value<string>(ValueKey.Name);
        Version = dictionary.Value<string>(ValueKey.Version);
        // Scale is stored as text and parsed with float.Parse, which uses the current culture's
        // number format and throws on a missing or malformed value.
        Scale = float.Parse(dictionary.Value<string>(ValueKey.Scale));
        
        SetControlIDNameMap(dictionary);
        SetMotions(dictionary);
    }

    private void SetControlIDNameMap(System.Collections.IDictionary dictionary)
    {
        System.Collections.IList list = dictionary.Value<System.Collections.IList>(ValueKey.Controls);
        // A missing controls list leaves ControlIDNameMap null rather than empty.
        if (list != null)
        {
            ControlIDNameMap = new Dictionary<string, string>();

            foreach (var item in list)
            {
                System.Collections.IDictionary controlIDNameDictionary = item as System.Collections.IDictionary;
                string controlID = controlIDNameDictionary.Value<string>(ValueKey.ControlID);
                string controlName = controlIDNameDictionary.Value<string>(ValueKey.ControlName);
                // A repeated control ID throws ArgumentException from Dictionary.Add.
                ControlIDNameMap.Add(controlID, controlName);
            }
        }
    }

    private void SetMotions(System.Collections.IDictionary dictionary)
    {
        System.Collections.IList list = dictionary.Value<System.Collections.IList>(ValueKey.Motions);
        if (list != null)
        {
            // Likewise, MotionNameMotionInfoMap stays null when there is no motions list.
            MotionNameMotionInfoMap = new Dictionary<string, MotionInfo>();

            foreach (var item in list)
            {
                System.Collections.IDictionary motionDictionary = item as System.Collections.IDictionary;
                MotionInfo motionInfo = new MotionInfo();
                motionInfo.MotionName = motionDictionary.Value<string>(ValueKey.MotionName);
                motionInfo.ControlID = motionDictionary.Value<string>(ValueKey.ControlID);
                motionInfo.AnimationName = motionDictionary.Value<string>(ValueKey.AnimationName);
                // Motion names must be unique, since a duplicate throws from Dictionary.Add.
                MotionNameMotionInfoMap.Add(motionInfo.MotionName, motionInfo);
            }
        }
    }

    /// <summary>
    /// ControlID is looked up in the same key space as ControlIDNameMap when SsMotion plays the
    /// motion.
    /// </summary>
    public class MotionInfo
    {
        public string MotionName { get; set; }
        public string ControlID { get; set; }
        public string AnimationName { get; set; }
    }
}
