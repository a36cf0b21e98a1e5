/*
 * A plain view whose only member loads its prefab from the Menu folder in Resources on each read.
 */
using UnityEngine;

public class ContactView : PlainView
{
  #region Embedded class

  #endregion

  #region Serialize variables

  #endregion

  #region Property variables

  public static GameObject Prefab
  {
    get { return Resources.Load<GameObject>("Prefabs/Menu/ContactView"); }
  }

  #endregion

  #region Public variables

  #endregion

  // -------------------------------------------- Events

}
