/*
 * Battle confirmation screen: Initialize fills four view models from a BattleConfirmResponse, and
 * the start button swaps the current controller for a QuestBattleController.
 */
using System;
using UnityEngine;
using GameKit;


public class BattleConfirmView : TweenView
{
  // -------------------------------------------- Variables

  #region Embedded class

  #endregion

  #region Serialize variables

  [SerializeField]
  private DrefesViewModel drefesViewModel;

  [SerializeField]
  private UserViewModel userViewModel;

  [SerializeField]
  private UnitViewModel unitViewModel;

  [SerializeField]
  private UnitViewModel rivalUnitViewModel;

  #endregion

  #region Property variables

  public static GameObject Prefab
  {
    get { return Resources.Load<GameObject>("Prefabs/Battle/BattleConfirmView"); }
  }

  #endregion

  #region Public variables

  #endregion

  #region Private variables

  #endregion

  // -------------------------------------------- Events

  #region Protected / Public methods

  public void Initialize(BattleConfirmResponse response)
  {
    drefesViewModel.BindEntityToView(response.Drefes);
    // The user view model shows the rival user, not the player. All four bindings use the overload
    // without an asset dictionary.
    userViewModel.BindEntityToView(response.RivalUser);
    unitViewModel.BindEntityToView(response.Unit);
    rivalUnitViewModel.BindEntityToView(response.RivalUnit);

  }

  public void OnClickStart()
  {
    var parameter = new ControllerParameter();
    // Starts the battle with an empty ControllerParameter and a callback that ignores both its
    // status and its controller.
    SingletonGameObject<PrefabControllerActivator>.SharedInstance
      .Replace<QuestBattleController>(parameter, (_status, _controller) => { });
  }
  #endregion

  #region Protected / private methods

  #endregion
}
