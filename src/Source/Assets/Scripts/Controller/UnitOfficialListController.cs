/*
 * Lists units in an endless centering scroll view, fetched with UnitListRequest, and can open
 * focused on a unit passed in. Tapping an item opens that unit's detail screen with a back action.
 * The back action reopens this list focused on the same unit, so the two screens hand the unit
 * back and forth through controller parameters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class UnitOfficialListController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string InitialFocusUnit = "InitialFocusUnit";
    }

    [SerializeField]
    EndlessCenteringScrollView scrollView;
    [SerializeField]
    UIWidget scrollViewItemPrefab;

    List<Unit> units;
    Dictionary<string, Asset> assetDictionary;
    Unit initialFocusUnit;

    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Unit";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "UnitOfficialListController";
        }
    }

    protected override string BGMAssetCode
    {
        get
        {
            return PreloadAssetCodes.BGMMain;
        }
    }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // With no parameter, initialFocusUnit stays unset and no item is focused.
        if (controllerParameter != null)
        {
            initialFocusUnit = controllerParameter.GetValue<Unit>(ParameterKey.InitialFocusUnit);
        }
        var request = new UnitListRequest();
        CommunicateServerOnWillAppear(request, delegate(ServerResponse _response)
        {
            units = (_response as UnitListResponse).Units;
            assetDictionary = _response.AssetDictionary;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        SetupScrollView();
    }

    private void SetupScrollView()
    {
        var list = new List<UIWidget>();
        UIWidget initialFocusedItem = null;

        foreach (var unit in units)
        {
            var item = CreateScrollViewItem(unit);
            // Units are matched by Id rather than by reference, because the unit passed back comes
            // from an earlier list. If nothing matches, the scroll view gets a null focus item.
            if (initialFocusUnit != null && unit.Id == initialFocusUnit.Id)
            {
                initialFocusedItem = item;
            }

            list.Add(item);
        }

        scrollView.Initialize(list, initialFocusedItem);
    }

    UIWidget CreateScrollViewItem(Unit unit)
    {
        var itemObject = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
        var unitContainer = ComponentUtil.GetComponent<UnitViewModel>(itemObject);
        unitContainer.BindEntityToView(assetDictionary, unit);
        unitContainer.LoadLazyTexture();

        var touchEventListener = TouchEventListener.Get(itemObject);
        touchEventListener.onClick += delegate(GameObject _gameObject, Vector2 _position)
        {
            // The unit id is read from the tapped object's view model, not from the captured unit.
            var unitTouched = ComponentUtil.GetComponent<UnitViewModel>(_gameObject).Entity;

            var parameter = new ControllerParameter();
            parameter.Add(UnitOfficialDetailController.ParameterKey.UnitId, unitTouched.Id);
            // The back action reopens this list with the captured unit as its initial focus, so
            // returning from the detail lands on the same item.
            parameter.BackKeyAction = delegate()
            {
                var param2 = new ControllerParameter();
                param2.Add(ParameterKey.InitialFocusUnit, unit);
                AppApplication.SwitchController<UnitOfficialListController>(param2);
            };

            AppApplication.SwitchController<UnitOfficialDetailController>(parameter);
        };

        return itemObject.GetComponent<UIWidget>();
    }
}
