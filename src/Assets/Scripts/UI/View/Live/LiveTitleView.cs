/*
 * Title card view for a live: shows the remaining points (MaxPt minus BeforePt), the request
 * comment, and the live name spread one character per label, centered across titleChars.
 */
using System.Collections.Generic;
using UnityEngine;

public class LiveTitleView : PlainView
{
  [SerializeField]
  RaidLiveViewModel raidLiveViewModel;

  [SerializeField]
  UILabel remainPoint;
  [SerializeField]
  List<UILabel> titleChars;
  [SerializeField]
  UILabel characterComment;

  public GameObject Title;
  public GameObject Level;
  public GameObject CharacterComment;
  public List<GameObject> TitleChars;

  /// <summary>
  /// Loads the prefab from Resources on every access; new hides the base PlainView.Prefab.
  /// </summary>
  public new static GameObject Prefab
  {
    get
    {
      return Resources.Load<GameObject>("Prefabs/Live/LiveTitleView");
    }
  }

  public void Initialize(RaidLive raidLive)
  {
    raidLiveViewModel.SetEntity(raidLive);
    var num = raidLive.MaxPt - raidLive.BeforePt;
    UIUtil.TrySetText(remainPoint, string.Format(AppLocalization.Dictionary.LiveRemainPointFormat, num));

    foreach (var t in titleChars)
    {
      UIUtil.TrySetText(t, string.Empty);
    }

    // Centering offset: 8 labels and a 4-character name give 2, so labels 2 to 5 receive the
    // characters. A name longer than the label count gives a negative offset, for example (8 - 11)
    // / 2 = -1, so filling starts at label 0 and the extra characters are dropped.
    var beforeSpace = (titleChars.Count - raidLive.Live.NameOneLine.Length) / 2;

    var i = 0;
    foreach (var t in titleChars)
    {
      var index = titleChars.IndexOf(t);
      if (index >= beforeSpace)
      {
        if (raidLive.Live.NameOneLine.Length > i)
        {
          UIUtil.TrySetText(t, raidLive.Live.NameOneLine.Substring(i, 1));
          i++;
        }
      }
    }

    characterComment.text = raidLive.Live.RequestComment;
  }
}
