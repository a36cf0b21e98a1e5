/*
 * Shows the screen before a stage starts: a background texture, one selectable item per ship the
 * stage allows, a looping frame animation on the chosen ship and that ship's own selection
 * animation. Initialize places the items and picks the starting ship. Start then applies that
 * choice through OnClickShip, which each item also calls when tapped. OnClickStart hands the
 * current ship to the start action, and close shuts the background and animation views that
 * Initialize added to the parent controller.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// シューティングゲームを開始する前のビュー.
/// 使用するキャラクターを選択したり、ステージの情報を表示したり。
/// </summary>
public class ShootingGameStageStartView : PlainView
{
    /// <summary>
    /// アニメーションのパーツ名.
    /// </summary>
    private class PartsRootName
    {
        public static readonly string SelectFormat = "select_ship_{0}";
        public static readonly string SelectFrame = "mov_select";
    }

    [SerializeField]
    GameObject selectShipItemRootObject;

    [SerializeField]
    List<Transform> selectShipItemPositions;

    Action<ShootingGameShip> onClickStart;

    List<ShootingGameStageSelectShipItem> selectShipItems;

    ShootingGameShip selectingShip;

    TextureView backgroundView;

    SsMotionView animationView;

    SsAnimationAsset animationAsset;

    GameObject characterAnimationObject;

    GameObject frameAnimationObject;

    /// <summary>
    /// Gets the prefab.
    /// </summary>
    /// <value>The prefab.</value>
    public static GameObject Prefab
    {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameStageStartView");
        }
    }

    /// <summary>
    /// 初期化する.
    /// </summary>
    /// <param name="shootingGameStage">Shooting game stage.</param>
    /// <param name="shipMap">Ship map.</param>
    /// <param name="initialSelectId">Initial select identifier.</param>
    /// <param name="animationAssetCode">Animation asset code.</param>
    /// <param name="assetDictionary">Asset dictionary.</param>
    /// <param name="onClickStart">On click start.</param>
    public void Initialize(ShootingGameStage shootingGameStage, Dictionary<int, ShootingGameShip> shipMap, int initialSelectId, string animationAssetCode,
                           Dictionary<string, Asset> assetDictionary, Action<ShootingGameShip> onClickStart)
    {
        this.onClickStart = onClickStart;

        // 背景
        backgroundView = this.ParentController().AddView<TextureView>(TextureView.Prefab, (LayerDefine.LayerDepth)(this.Layer.LayerDepth - 2));
        // The background view sits two depths below this view and the animation view one below, so
        // animations draw over the background and both draw behind this view.
        Asset asset = assetDictionary.Asset(shootingGameStage.StartTextureAssetCode);
        // The texture is assigned in the callback once the asset's main asset is available.
        asset.LazyGetMainAsset<Texture2D>(delegate(Texture2D _texture) {
            this.backgroundView.Texture = _texture;
        });

        // アニメ
        this.animationView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(this.Layer.LayerDepth - 1));
        this.animationAsset = new SsAnimationAsset();
        this.animationAsset.Initialize(assetDictionary.Asset(animationAssetCode));

        // 船の選ぶアイテムを並べる
        this.selectShipItems = new List<ShootingGameStageSelectShipItem>();
        foreach (int shipId in shootingGameStage.PlayerShipIds) {
            ShootingGameShip ship = null;
            // Ship ids missing from shipMap are skipped and get no item.
            if (shipMap.TryGetValue(shipId, out ship)) {
                // IndexOf returns the first position of the id, so a repeated id lands on the same
                // slot. Ids past the last position slot get no item but can still become the
                // initial selection.
                int index = shootingGameStage.PlayerShipIds.IndexOf(shipId);
                if (ListUtil.IsIndexInside(this.selectShipItemPositions, index)) {
                    ShootingGameStageSelectShipItem item = (GameObjectUtil.CreateGameObject(ShootingGameStageSelectShipItem.Prefab, selectShipItemRootObject)).GetComponent<ShootingGameStageSelectShipItem>();
                    Vector3 position = this.selectShipItemPositions[index].localPosition;
                    item.gameObject.LocalPositionAtXY(position.x, position.y);
                    item.Initialize(ship, assetDictionary, this.OnClickShip);
                    this.selectShipItems.Add(item);
                }
                if (ship.Id == initialSelectId) {
                    this.selectingShip = ship;
                }
            }
        }
        if (this.selectingShip == null) {
            // Falls back to the stage's first ship id; the list must not be empty and that id must
            // exist in shipMap, or this lookup throws.
            this.selectingShip = shipMap[shootingGameStage.PlayerShipIds[0]];
        }
    }

    // Start.
    void Start()
    {
        // Applies the selection chosen in Initialize, including its animations.
        OnClickShip(selectingShip);
    }

    // このビューが閉じられるときの処理.
    protected override void close()
    {	
        if (backgroundView != null) {
            backgroundView.Close();
        }

        if (this.animationView != null) {
            this.animationView.Close();
        }
    }

    /// <summary>
    /// キャラクターを選択した時のイベント.
    /// </summary>
    /// <param name="target">Target.</param>
    private void OnClickShip(ShootingGameShip target)
    {
        if (target == null) {
            return;
        }

        foreach (ShootingGameStageSelectShipItem item in this.selectShipItems) {
            // Items are matched by ship Id; the selected item's button is disabled and the others
            // are enabled.
            bool selecting = (item.ShootingGameShip.Id == target.Id);
            item.SetSelecting(selecting);
            if (selecting == true) {
                // キャラクターのフレーム用
                if (this.frameAnimationObject != null) {
                    // The previous frame and character animations are destroyed before new ones
                    // start, so only one of each is on screen.
                    GameObject.Destroy(this.frameAnimationObject);
                }
                Script_SpriteStudio_Root framePrefab = this.animationAsset.GetRootPrefab(PartsRootName.SelectFrame);
                // The item's world position is converted into the layer's local space so that the
                // frame lines up with the item.
                Vector3 framePosition = (item.gameObject.transform.position).ConvertPositionWorldToLocal(this.Layer.gameObject);
                this.frameAnimationObject = this.animationView.PlayLoop(framePrefab, framePosition);                

                // キャラクター選択時用
                if (this.characterAnimationObject != null) {
                    GameObject.Destroy(this.characterAnimationObject);
                }
                // The animation name is formatted with the ship Id, so ship 3 uses select_ship_3.
                Script_SpriteStudio_Root prefab = this.animationAsset.GetRootPrefab(string.Format(PartsRootName.SelectFormat, item.ShootingGameShip.Id));
                this.characterAnimationObject = this.animationView.PlayOnce(prefab, Vector3.zero, false, null);
            }
        }
        // Updated even when no item matched the target.
        this.selectingShip = target;
    }

    /// <summary>
    /// スタートを押した時の開始用イベント.
    /// </summary>
    public void OnClickStart()
    {
        if (this.onClickStart != null) {
            this.onClickStart(this.selectingShip);
        }
    }
}
