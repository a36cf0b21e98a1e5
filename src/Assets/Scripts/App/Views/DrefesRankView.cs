/*
 * Fills a rank panel with three parts: a grade built from a numeric rank type id, the player's
 * ranking or a not-joined label, and win and lose counts. SetRankTypeIdAndRanking overwrites all
 * of them on each call.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrefesRankView : MonoBehaviour
{
  #region Serialize variables

  [SerializeField] private UILabel rankTypeLabel;
  [SerializeField] private UILabel rankingLabel;
  [SerializeField] private UILabel rankingSuffix;
  [SerializeField] private UILabel notJoinedLabel;
  [SerializeField] private UILabel winCount;
  [SerializeField] private UILabel loseCount;

  #endregion

  // -------------------------------------------- Unity lifecycle

  // -------------------------------------------- Events

  #region Protected / Public methods

  static List<string> rankTypeAlphabets = new List<string>
  {
    "D",
    "C",
    "B",
    "A",
    "S",
    "SS"
  };

  public void SetRankTypeIdAndRanking(int rankTypeId, int ranking, int winCount, int loseCount)
  {
    rankTypeLabel.text = GetAlphabet(rankTypeId) + GetSign(rankTypeId);

    // A ranking of 0 means not ranked, so the number and its suffix are hidden and the not-joined
    // label is shown.
    if (ranking == 0)
    {
      rankingSuffix.gameObject.SetActive(false);
      rankingLabel.gameObject.SetActive(false);
      notJoinedLabel.gameObject.SetActive(true);
    }
    else
    {
      rankingSuffix.gameObject.SetActive(true);
      rankingLabel.gameObject.SetActive(true);
      notJoinedLabel.gameObject.SetActive(false);

      rankingLabel.text = TextUtil.NumberFormat(ranking);
    }

    this.winCount.text = winCount.ToString();
    this.loseCount.text = loseCount.ToString();
  }

  #endregion

  #region Protected / private methods

  string GetAlphabet(int rankTypeId)
  {
    // Each letter covers three consecutive ids, so ids 1 to 18 map onto the six letters. For
    // example, id 9 gives (9-1)/3 = 2, which is B. Ids above 18 index past the list and throw.
    return rankTypeAlphabets[(rankTypeId - 1)/3];
  }

  string GetSign(int rankTypeId)
  {
    // Gives the position within the letter's group of three. Id 9 gives 8 % 3 = 2, so the label
    // reads B+; id 5 gives 4 % 3 = 1, a plain C.
    switch ((rankTypeId - 1) % 3)
    {
      case 0:
        return "-";
      case 1:
        return string.Empty;
      case 2:
        return "+";
      default:
        return string.Empty;
    }
  }

  #endregion

}
