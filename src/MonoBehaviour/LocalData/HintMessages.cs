/*
 * Serialized list of hint strings that Sample hands out in turn: the first call picks a random
 * index, later calls step forward and wrap to 0 past the end, and literal backslash-n pairs become
 * real newlines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HintMessages : ScriptableObject
{
    #region SerializeField

    public List<string> Messages;

    #endregion

    #region private var

    int? lastSelectedIndex;

    #endregion


    #region public method

    public string Sample()
    {
        if (lastSelectedIndex.HasValue)
        {
            ++lastSelectedIndex;
            var idx = lastSelectedIndex.Value;

            // With three messages and a last index of 2, the increment gives 3, which resets to 0.
            if (idx >= Messages.Count) lastSelectedIndex = 0;
        }
        else
        {
            lastSelectedIndex = UnityEngine.Random.Range(0, Messages.Count);
        }

        return Messages[lastSelectedIndex.Value].Replace(@"\n", "\n");
    }
    #endregion
}
