/*
 * Modal news detail: Initialize hands the Info to its InfoViewModel, which redraws on assignment,
 * then resets the scroll view.
 */
using UnityEngine;

public class NewsDetailView : TweenView
{
  #region Embedded class

  #endregion

  #region Serialize variables

  [SerializeField]
  private InfoViewModel infoViewModel;

  [SerializeField]
  private UIScrollView scrollView;

  #endregion

  #region Property variables

  public static GameObject Prefab
  {
    get { return Resources.Load<GameObject>("Prefabs/MyPage/NewsDetailView"); }
  }
  #endregion

  #region Public variables

  #endregion

  // -------------------------------------------- Unity lifecycle

  // -------------------------------------------- Events

  #region Protected / Public methods

  public void Initialize(Info info)
  {
    this.infoViewModel.Info = info;
    // Returns the scroll to its start after the new text is in place.
    this.scrollView.ResetPosition();
  }


  #endregion

  #region Protected / private methods

  #endregion

}
