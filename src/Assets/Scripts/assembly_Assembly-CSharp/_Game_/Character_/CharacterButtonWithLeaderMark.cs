/*
 * Adds a leader label to the simple character button; the label is shown only for the leader, then
 * the base setup runs.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CharacterButtonWithLeaderMark : CharacterButtonSimple
{
        [SerializeField]
        UILabel leaderMark;

        public void Initialize(CharacterForList character, bool isLeader, Dictionary<string, Asset> assetMap, System.Action<CharacterForList> onClick)
        {
            UIUtil.TrySetActive(leaderMark, isLeader);
            // Resolves to the three-argument base overload, which does the binding and stores the
            // callback.
            Initialize(character, assetMap, onClick);
        }
}
