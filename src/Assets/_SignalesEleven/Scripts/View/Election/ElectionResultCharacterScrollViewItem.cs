/*
 * Fills one ranking row with a candidate's character and rank number.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class ElectionResultCharacterScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private CharacterViewModel characterViewModel;
    [SerializeField]
    private UILabel rankLabel;

    public void Initialize(ElectionCurrentResultResponse.RankInfo rankInfo, Dictionary<int, Character> characters, Dictionary<string, Asset> assetDictionary)
    {
        // If the candidate id has no entry in the character map, the row stays unbound and neither
        // the character nor the rank label is set.
        if (characters.ContainsKey(rankInfo.CandidateId))
        {
            characterViewModel.BindEntityToView(assetDictionary, characters[rankInfo.CandidateId]);
            UIUtil.TrySetText(rankLabel, TextUtil.NumberFormat(rankInfo.Rank));
        }
    }
}
