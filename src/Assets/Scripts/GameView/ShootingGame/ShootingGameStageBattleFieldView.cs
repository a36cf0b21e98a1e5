/*
 * Hosts the play field of a shooting stage: it creates ships, weapons, bullets and dropped items
 * on its layer and plays explosion animations on a separate animation view above it. Bullets come
 * from one pool per team type. Weapons receive TakeBulletObject as their bullet source, and each
 * bullet's finish callback plays an explosion and returns the bullet to its team pool. A repeating
 * callback started in Initialize scans each pool and returns bullets that have left the layer.
 * Initialize must run before any other member, since the pools, the animation view and the asset
 * dictionary are all set there.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class ShootingGameStageBattleFieldView : PlainView
{
    private class PartsRootName
    {
        /// <summary>
        /// Root part name of the explosion animation played by PlayBomAnimation.
        /// </summary>
        public static readonly string Bom = "bom";
    }

    public class ObjectName
    {
        /// <summary>
        /// 敵キャラのオブジェクト名.
        /// </summary>
        public static readonly string Enemy = "enemy";        
    }

    public class CallbackKey
    {
        public static readonly string StartMovement = "start_movement";
        public static readonly string Shot = "shot";
    }

    /// <summary>
    /// Wraps a GameObjectPool and also records every bullet component it has handed out, so CleanUp
    /// can check their positions; the record is never shrunk, so returned bullets are scanned too.
    /// </summary>
    class BulletObjectPool
    {
        GameObjectPool gameObjectPool;

        List<ShootingGameBulletObject> bulletObjects;

        GKUILayer parentLayer;

        public BulletObjectPool(GKUILayer layer)
        {
            this.gameObjectPool = GameObjectPool.Create(ShootingGameBulletObject.Prefab, layer.gameObject);
            this.bulletObjects = new List<ShootingGameBulletObject>();
            this.parentLayer = layer;
        }

        public ShootingGameBulletObject TakeBulletObject()
        {
            if (this.gameObjectPool == null) {
                return null;
            }
            GameObject bulletObject = this.gameObjectPool.TakeObject();
            ShootingGameBulletObject bulletObjectComponent = bulletObject.GetComponent<ShootingGameBulletObject>();
            // A pooled object comes back with the same component, so this check keeps each bullet
            // listed once.
            if (!this.bulletObjects.Contains(bulletObjectComponent)) {
                this.bulletObjects.Add(bulletObjectComponent);
            }
            return bulletObjectComponent;
        }

        /// <summary>
        /// オブジェクトをプールに戻す.
        /// </summary>
        /// <param name="bulletObject">Bullet object.</param>
        public void PutObject(ShootingGameBulletObject bulletObject)
        {
            // Resetting to zero before pooling means a returned bullet sits at the origin, so
            // CleanUp does not return it again as long as the origin lies inside the widened
            // bounds.
            bulletObject.transform.localPosition = Vector2.zero;
            this.gameObjectPool.PutObject(bulletObject.gameObject);
        }

        /// <summary>
        /// 画面外に行ったオブジェクトをプールに戻す.
        /// </summary>
        public void CleanUp()
        {
            foreach (ShootingGameBulletObject bulletObject in this.bulletObjects) {
                // The bounds are widened by one bullet size on each side, so a bullet is reclaimed
                // only once it is fully past an edge. With the left edge at -320 and a bullet 20
                // wide, it is reclaimed below x -340.
                float leftX = LayerUtil.EdgeLeftX(this.parentLayer) - bulletObject.Size.x;
                float rightX = LayerUtil.EdgeRightX(this.parentLayer) + bulletObject.Size.x;
                float bottomY = LayerUtil.EdgeBottomY(this.parentLayer) - bulletObject.Size.y;
                float topY = LayerUtil.EdgeTopY(this.parentLayer) + bulletObject.Size.y;

                Vector3 position = bulletObject.transform.localPosition;
                if (position.x < leftX || rightX < position.x || position.y < bottomY || topY < position.y) {
                    this.PutObject(bulletObject);
                }
            }
        }
    }

    Dictionary<ShootingGameTeamType, BulletObjectPool> bulletObjectPoolDictionary;

    /// <summary>
    /// Gets the prefab.
    /// </summary>
    /// <value>The prefab.</value>
    public static GameObject Prefab
    {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameStageBattleFieldView");
        }
    }

    /// <summary>
    /// Gets or sets the asset dictionary.
    /// </summary>
    /// <value>The asset dictionary.</value>
    public Dictionary<string, Asset> AssetDictionary {get; private set;}

    /// <summary>
    /// Gets the anime view.
    /// </summary>
    /// <value>The animation view.</value>
    public SsMotionView AnimationView {get; private set;}

    /// <summary>
    /// Gets the animationAsset.
    /// </summary>
    /// <value>The animationAsset.</value>
    public SsAnimationAsset AnimationAsset {get; private set;}

    /// <summary>
    /// バトルフィールドを初期化する.
    /// </summary>
    /// <param name="assetDictionary">Asset dictionary.</param>
    /// <param name="animationAssetCode">Animation asset code.</param>
    public void Initialize(Dictionary<string, Asset> assetDictionary, string animationAssetCode)
    {
        this.AssetDictionary = assetDictionary;
        this.bulletObjectPoolDictionary = new Dictionary<ShootingGameTeamType, BulletObjectPool>();
        // Every value of the team enum gets its own pool on this view's layer, so the lookup in
        // TakeBulletObject finds an entry for any team type.
        foreach (ShootingGameTeamType teamType in Enum.GetValues(typeof(ShootingGameTeamType))) {
            this.bulletObjectPoolDictionary.Add(teamType, new BulletObjectPool(this.Layer));
        }

        // Every 0.1 interval each team pool runs CleanUp; the callback is switched on at once and
        // stays on.
        CallBackPerInterval cleanUpBulletCallback = gameObject.AddMissingComponent<CallBackPerInterval>();
        cleanUpBulletCallback.Interval = 0.1f;
        cleanUpBulletCallback.Callback = delegate() {
            foreach (var bulletObjectPool in this.bulletObjectPoolDictionary) {
                bulletObjectPool.Value.CleanUp();
            }
        };
        cleanUpBulletCallback.Doing = true;

        // Explosions are drawn on their own motion view one depth above the battle field layer.
        this.AnimationView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(this.Layer.LayerDepth + 1));
        this.AnimationAsset = new SsAnimationAsset();
        this.AnimationAsset.Initialize(this.AssetDictionary.Asset(animationAssetCode));
    }

    /// <summary>
    /// 自機を生成する.
    /// </summary>
    /// <param name="shipObjectSettings">Ship object settings.</param>
    public ShootingGameShipObject TakeOffShipObject(ShootingGameShipObject.Settings shipObjectSettings)
    {
        GameObject shipGameObject = GameObjectUtil.CreateGameObject(ShootingGameShipObject.Prefab, Layer.gameObject);
        ShootingGameShipObject shipObject = shipGameObject.GetComponent<ShootingGameShipObject>();
        // The ship gets IsInBattleField as a callback for checking positions against the layer
        // edges.
        shipObject.Initialize(shipObjectSettings, this.AssetDictionary, IsInBattleField);
        return shipObject;
    }

    /// <summary>
    /// バトルフィールドの中かどうか.
    /// </summary>
    /// <returns><c>true</c> if this instance is in battle field the specified position; otherwise, <c>false</c>.</returns>
    /// <param name="position">Position.</param>
    public bool IsInBattleField(Vector2 position)
    {
        float minX = LayerUtil.EdgeLeftX(this.Layer);
        float maxX = LayerUtil.EdgeRightX(this.Layer);
        float minY = LayerUtil.EdgeBottomY(this.Layer);
        float maxY = LayerUtil.EdgeTopY(this.Layer);
        // The edges are inclusive, so a point exactly on the boundary counts as inside.
        if (minX <= position.x && position.x <= maxX && minY <= position.y && position.y <= maxY) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 武器を生成する.
    /// </summary>
    /// <param name="weapon">Weapon.</param>
    public ShootingGameWeaponObject TakeWeaponObject(ShootingGameWeapon weapon)
    {
        var weaponObjectSettings = new ShootingGameWeaponObject.Settings();
        weaponObjectSettings.ShootingGameWeapon = weapon;

        ShootingGameWeaponObject weaponObject = GameObjectUtil.CreateGameObject<ShootingGameWeaponObject>(Layer.gameObject);
        // The weapon draws bullets through TakeBulletObject; the shot callback reads
        // weaponObject.Owner when it fires, not when the weapon is created.
        weaponObject.Initialize(weaponObjectSettings, this.TakeBulletObject, delegate() {
            SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayShotSE(weapon);
            SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayShotVoice(weaponObject.Owner.ShootingGameShip, weapon);
        });
        return weaponObject;
    }

    /// <summary>
    /// 弾丸を生成する.
    /// </summary>
    /// <param name="bulletObjectSettings">Bullet object settings.</param>
    public ShootingGameBulletObject TakeBulletObject(ShootingGameBulletObject.Settings bulletObjectSettings)
    {
        // Fails if Initialize has not run, since the pool dictionary is created there.
        BulletObjectPool poolObject = this.bulletObjectPoolDictionary[bulletObjectSettings.TeamType];
        ShootingGameBulletObject bulletObject = poolObject.TakeBulletObject();
        if (bulletObject == null) {
            return null;
        }
        // The explosion position is read before PutObject, which resets the bullet to zero;
        // swapping these two calls would place every explosion at the origin.
        bulletObject.Initialize(bulletObjectSettings, this.AssetDictionary, delegate() {
            this.PlayBomAnimation(bulletObject.transform.localPosition, 1);
            poolObject.PutObject(bulletObject);
        });
        return bulletObject;
    }

    /// <summary>
    /// オブジェクトをドロップする.
    /// </summary>
    /// <param name="shootingGameItem">Shooting game item.</param>
    public ShootingGameItemObject DropItemObject(ShootingGameItem shootingGameItem)
    {
        GameObject itemGameObject = GameObjectUtil.CreateGameObject(ShootingGameItemObject.Prefab, Layer.gameObject);
        ShootingGameItemObject itemObject = itemGameObject.GetComponent<ShootingGameItemObject>();
        // Items are not pooled: the finish callback destroys the item's object.
        itemObject.Initialize(shootingGameItem, this.AssetDictionary, delegate() {
            GameObject.Destroy(itemObject.gameObject);
        });
        return itemObject;
    }

    /// <summary>
    /// Plays the bom animation.
    /// </summary>
    public void PlayBomAnimation(Vector2 position, float scale)
    {
        // A scale of 0 falls back to 3.5; any other value multiplies the animation object's
        // existing scale, so 2 doubles it.
        if (scale == 0) {
            scale = 3.5f;
        }
        Script_SpriteStudio_Root prefab = this.AnimationAsset.GetRootPrefab(PartsRootName.Bom);
        GameObject animationObject = this.AnimationView.PlayOnce(prefab, position, true, null);
        animationObject.transform.localScale = animationObject.transform.localScale * scale;
    }
}
