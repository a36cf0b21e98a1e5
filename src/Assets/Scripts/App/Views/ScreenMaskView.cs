/*
 * A layer view whose initialize, show and close steps do nothing, so its effect comes entirely
 * from the prefab and the UILayerView base.
 */
using UnityEngine;

public class ScreenMaskView : UILayerView
{
  #region Embedded class

  #endregion

  #region Serialize variables

  #endregion

  #region Property variables

  public static GameObject Prefab
  {
    // Loads the prefab from Resources on every read of this property.
    get { return Resources.Load<GameObject>("Prefabs/Common/ScreenMaskView"); }
  }

  #endregion

  #region Public variables

  #endregion

  #region Private variables

  #endregion

  // -------------------------------------------- Unity lifecycle

  // -------------------------------------------- Events

  #region Protected / Public methods

  protected override void initialize()
  {
  }

  protected override void show()
  {
  }

  protected override void close()
  {
  }

  #endregion

  #region Protected / private methods

  #endregion

}
