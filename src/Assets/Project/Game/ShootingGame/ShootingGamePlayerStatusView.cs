/*
 * The status bar. It shows the ship's image, one icon per remaining ship in a scroll list, and the
 * score. Initialize must come first, because UpdateView builds the icons from the stored ship and
 * asset dictionary. UpdateView is meant to be called with a ShootingGamePlayer, for example from
 * its OnChangedValue event.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class ShootingGamePlayerStatusView : PlainView {
    // === Prefab ===

    public static GameObject Prefab {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGamePlayerStatusView");
        }
    }

    // === Serialize Fields ===

    [SerializeField]
    private ShootingGameShipViewModel shootingGameShipViewModel;

    [SerializeField]
    private ListScrollView shipCountScrollView;

    [SerializeField]
    private UIWidget shipCountScrollViewItemPrefab;

    [SerializeField]
    private ShootingGameScoreView shootingGameScoreView;

    // === Fields ===

    private ShootingGameShip ship;
    private Dictionary<string, Asset> assetDictionary;


	// === Methods ===
    
    public void Initialize(ShootingGameShip ship, Dictionary<string, Asset> assetDictionary) {
        this.ship = ship;
        this.assetDictionary = assetDictionary;
        shootingGameShipViewModel.BindEntityToView(assetDictionary, ship);
    }

    /// <summary>
    /// Rebuilds the ship icons and redraws the score from the player's current values.
    /// </summary>
    public void UpdateView(ShootingGamePlayer shootingGamePlayer) {
        SetupScrollView(shootingGamePlayer.ShipCount);
        shootingGameScoreView.Set(shootingGamePlayer.Score);
    }

    /// <summary>
    /// Creates one widget per remaining ship, each bound to the same ship, so three ships give
    /// three identical icons. A count of zero or less passes an empty list.
    /// </summary>
    private void SetupScrollView(int shipCount) {
        List<UIWidget> scrollViewItemList = new List<UIWidget>();
        for (int i = 0; i < shipCount; i++) {
            GameObject scrollViewItem = GameObjectUtil.CreateGameObject(shipCountScrollViewItemPrefab.gameObject, shipCountScrollView.gameObject);
            scrollViewItem.GetComponent<ShootingGameShipViewModel>().BindEntityToView(assetDictionary, ship);

            scrollViewItemList.Add(scrollViewItem.GetComponent<UIWidget>());
        }

        shipCountScrollView.Initialize(scrollViewItemList, null);
    }
}
