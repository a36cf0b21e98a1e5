using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One ship choice on the start screen. It reports the chosen ship back through onClickSelect.
/// </summary>
public class ShootingGameStageSelectShipItem : MonoBehaviour
{
    [SerializeField]
    ShootingGameShipViewModel shipViewModel;

    [SerializeField]
    UIButton button;

    /// <summary>
    /// 船を選択した時のコールバック.
    /// </summary>
    Action<ShootingGameShip> onClickSelect;

    /// <summary>
    /// 船情報.
    /// </summary>
    ShootingGameShip ship;

    /// <summary>
    /// Gets the prefab.
    /// </summary>
    /// <value>The prefab.</value>
    public static GameObject Prefab
    {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameStageSelectShipItem");
        }
    }

    /// <summary>
    /// Gets the shooting game ship.
    /// </summary>
    /// <value>The shooting game ship.</value>
    public ShootingGameShip ShootingGameShip
    {
        get {
            return this.ship;
        }
    }

    /// <summary>
    /// 初期化する.
    /// </summary>
    /// <param name="ship">Ship.</param>
    /// <param name="assetDictionary">Asset dictionary.</param>
    /// <param name="onClickSelect">On click select.</param>
    public void Initialize(ShootingGameShip ship, Dictionary<string, Asset> assetDictionary, Action<ShootingGameShip> onClickSelect)
    {
        this.ship = ship;
        this.onClickSelect = onClickSelect;
        this.shipViewModel.BindEntityToView(assetDictionary, ship);
    }

    /// <summary>
    /// Sets the selecting.
    /// </summary>
    /// <param name="selecting">If set to <c>true</c> selecting.</param>
    public void SetSelecting(bool selecting)
    {
        // The selected ship's button is disabled, so it cannot be picked again while selected.
        this.button.isEnabled = !selecting;
    }

    /// <summary>
    /// Raises the click select event.
    /// </summary>
    public void OnClickSelect()
    {
        // The tap sound plays even when no callback is set.
        GameKit.SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayTapSE();
        if (this.onClickSelect != null) {
            this.onClickSelect(this.ship);
        }
    }
}
