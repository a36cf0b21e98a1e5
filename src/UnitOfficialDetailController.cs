/*
 * Shows the detail of one unit. onWillAppear reads a unit id (default 1) and a list-tab flag from
 * the parameters and requests that unit's detail from the server. It stores the response and the
 * id list taken from the response's UnitMap keys, then signals completion. onAppear binds the unit
 * to its view, builds a character list with the leader first, wires the prev/next arrows over the
 * id list, and builds a unit strip focused on the current unit. Every way of moving to another
 * unit goes through LoadUnit, which reopens this same controller with the new id instead of
 * updating the shown view in place.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitOfficialDetailController : AppPrefabController
{
  // UI Elements

  [SerializeField]
  private UnitViewModel unitViewModel;
  [SerializeField]
  private ListScrollView characterScrollView;
  [SerializeField]
  private CharacterButtonWithLeaderMark characterScrollViewItemPrefab;
  [SerializeField]
  private ArrowButton arrowButton;
  [SerializeField]
  private CharacterProfileCharacterListTabView listTabView;
  [SerializeField]
  private LimitedCenteringScrollView unitScrollView;
  [SerializeField]
  private UnitButton unitScrollViewItemPrefab;

  // User Data

  private UnitDetailResponse response;
  /// <summary>
  /// Set only when a parameter object is passed to onWillAppear; otherwise it keeps its default of
  /// false until it is handed to listTabView.Initialize.
  /// </summary>
  private bool listTabViewIsOpenedOnAppear;
  /// <summary>
  /// The order follows enumeration of response.UnitMap's keys, and the arrow buttons index into
  /// this list, so that key order decides which unit counts as previous or next.
  /// </summary>
  private List<int> unitIds;


  // Progress

  public static string PrefabDirPath { get { return "Prefabs/Unit"; } }

  public static string PrefabName { get { return "UnitOfficialDetailController"; } }

  public override void onWillAppear
    (
        GameKit.ControllerParameter controllerParameter,
        System.Action<GameKit.IControllerTransitionStatus> completion
    )
  {
    // Fallback used when no parameter object is given or it yields no UnitId value.
    var unitId = 1;
    if (controllerParameter != null)
    {
      // Read as a nullable int so the null check below can keep the default of 1.
      var valueUnitId = controllerParameter.GetValue<int?>(ParameterKey.UnitId);
      if (valueUnitId != null)
      {
        unitId = (int)valueUnitId;
      }

      listTabViewIsOpenedOnAppear = controllerParameter.GetValue<bool>(ParameterKey.ListTabViewIsOpenedOnAppear);
    }

    var request = new UnitDetailRequest(unitId);
    CommunicateServerOnWillAppear(request, (ServerResponse _response) =>
    {
      response = _response as UnitDetailResponse;
      // Copied into a list so OnClickNextUnit and OnClickPrevUnit can find the current unit's
      // position by index.
      unitIds = new List<int>(response.UnitMap.Keys);
      completion(GameKit.ControllerTransitionStatus.Completed);
    }, completion);
  }

  public override void onAppear()
  {
    // 背景画像の読み込み
    GameKit.UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.BackgroundTextureAssetCode);

    unitViewModel.BindEntityToView(response.AssetDictionary, response.Unit);
    unitViewModel.LoadLazyTexture();

    SetUpCharacterSctrollView();

    arrowButton.Initialize(OnClickPrevUnit, OnClickNextUnit);
    // Passes the current unit's position and the total count, for example position 2 of 5 units,
    // so the arrow button can set its state.
    arrowButton.UpdateByIndex(unitIds.IndexOf(response.Unit.Id), unitIds.Count);
    listTabView.Initialize(listTabViewIsOpenedOnAppear);

    SetUpUnitScrollView();
  }

  private void SetUpCharacterSctrollView()
  {
    // The first pass finds the leader, so that it can be inserted ahead of the others below.
    CharacterForList leaderCharacter = null;
    response.Characters.ForEach(_character =>
    {
      if (_character.Id == response.Unit.LeaderCharacterId)
      {
        leaderCharacter = _character;
      }
    });

    // The leader goes first and the rest keep their response order; for example [A, B(leader), C]
    // becomes [B, A, C].
    var sortedCharacters = new List<CharacterForList>();
    sortedCharacters.Add(leaderCharacter);
    response.Characters.ForEach(_character =>
    {
      if (_character.Id != response.Unit.LeaderCharacterId)
      {
        sortedCharacters.Add(_character);
      }
    });

    var widgets = new List<UIWidget>();
    foreach (var character in sortedCharacters)
    {
      var widget = CreateScrollViewItem(character);
      widgets.Add(widget);
    }

    characterScrollView.Initialize(widgets, null);
  }

  /// <summary>
  /// Creates the button under the character scroll view and flags the leader so the button can mark
  /// it. A tap is routed to OnClickCharacter.
  /// </summary>
  private UIWidget CreateScrollViewItem(CharacterForList character)
  {
    var item = GameKit.GameObjectUtil.CreateGameObject(characterScrollViewItemPrefab.gameObject, characterScrollView.gameObject);
    var view = item.GetComponent<CharacterButtonWithLeaderMark>();
    var isLeader = character.Id == response.Unit.LeaderCharacterId;
    view.Initialize(character, isLeader, response.AssetDictionary, OnClickCharacter);
    return item.GetComponent<UIWidget>();
  }

  private void SetUpUnitScrollView()
  {
    var widgets = new List<UIWidget>();
    // Stays null if the current unit id is not a key of UnitMap. Otherwise it is the widget
    // unitScrollView.Initialize receives as its target.
    UIWidget targetWidget = null;
    foreach (var unit in response.UnitMap)
    {
      var widget = CreateScrollViewItem(unit.Value);
      widgets.Add(widget);
      if (unit.Key == response.Unit.Id)
      {
        targetWidget = widget;
      }
    }

    unitScrollView.Initialize(widgets, targetWidget);
  }

  /// <summary>
  /// Overload for unit entries. It parents the button under unitScrollView and routes taps to
  /// OnClickUnit.
  /// </summary>
  private UIWidget CreateScrollViewItem(UnitForList unit)
  {
    var item = GameKit.GameObjectUtil.CreateGameObject(unitScrollViewItemPrefab.gameObject, unitScrollView.gameObject);
    var view = item.GetComponent<UnitButton>();
    view.Initialize(unit, response.AssetDictionary, OnClickUnit);
    return item.GetComponent<UIWidget>();
  }

  private void OnClickCharacter(CharacterForList character)
  {
    // The parameter comes from the base class helper. The character id is added to it before
    // switching to the profile controller.
    var parameter = CreateControllerParameterAddedReturnAction(null);
    parameter.Add(CharacterProfileController.ParameterKey.CharacterId, character.Id);
    AppApplication.SwitchController<CharacterProfileController>(parameter);
  }

  private void OnClickUnit(UnitForList unit)
  {
    // Tapping the unit already shown does nothing, so no server request or controller switch
    // happens.
    if (unit.Id != response.Unit.Id)
    {
      LoadUnit(unit.Id);
    }
  }

  private void OnClickNextUnit()
  {
    // Wraps forward. With 4 units and the current unit at index 3, index 4 is outside the list, so
    // it becomes 0.
    var index = unitIds.IndexOf(response.Unit.Id) + 1;
    if (!ListUtil.IsIndexInside(unitIds, index))
    {
      index = 0;
    }
    LoadUnitByIndex(index);
  }

  private void OnClickPrevUnit()
  {
    // Wraps backward. At index 0 the result is -1, which becomes Count - 1, for example 3 with 4
    // units.
    var index = unitIds.IndexOf(response.Unit.Id) - 1;
    if (!ListUtil.IsIndexInside(unitIds, index))
    {
      index = unitIds.Count - 1;
    }
    LoadUnitByIndex(index);
  }

  /// <summary>
  /// Returns without switching when ListUtil reports the index as outside unitIds.
  /// </summary>
  private void LoadUnitByIndex(int index)
  {
    if (!ListUtil.IsIndexInside(unitIds, index))
    {
      return;
    }

    LoadUnit(unitIds[index]);
  }

  /// <summary>
  /// Only the unit id is passed, so the list-tab flag from the current screen is not carried into
  /// the new one.
  /// </summary>
  private void LoadUnit(int unitId)
  {
    AppApplication.SwitchController<UnitOfficialDetailController>(new GameKit.ControllerParameter
    {
      { ParameterKey.UnitId, unitId }
    });
  }

  public class ParameterKey
  {
    public static readonly string UnitId = "unitId";
    public static readonly string ListTabViewIsOpenedOnAppear = "listTabViewIsOpenedOnAppear";
  }
}
