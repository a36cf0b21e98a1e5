/*
 * A tween view whose only member loads Prefabs/MyPage/CampaignView from Resources on every read,
 * so its behavior comes from TweenView and the prefab.
 */
using UnityEngine;

public class CampaignView : TweenView
{
  #region Embedded class

  #endregion

  #region Serialize variables

  #endregion

  #region Property variables

  public static GameObject Prefab
  {
    get { return Resources.Load<GameObject>("Prefabs/MyPage/CampaignView"); }
  }

  #endregion

  #region Public variables

  #endregion

  // -------------------------------------------- Unity lifecycle

  // -------------------------------------------- Events

  #region Protected / Public methods

  #endregion

  #region Protected / private methods

  #endregion

}
