/*
 * Scrolls a horizontal strip of stage background images and spawns drifting debris sprites over
 * it. Initialize stores the stage and asset dictionary and builds the strip from the stage's
 * background list. It then creates a debris layer with an object pool and sets up a repeating
 * callback that advances the scroll and sometimes launches debris. MoveForward and Pause only
 * toggle that callback's Doing flag. Scroll movement is reported outward through
 * OnChangeTimelinePosition.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class ShootingGameStageBackgroundView : PlainView
{
    public delegate void FloatDelegate(float value);

    [SerializeField]
    private SimpleScrollView scrollView;

    [SerializeField]
    private ShootingGameStageBackgroundViewItem shootingGameStageBackgroundViewItemPrefab;

    [SerializeField]
    private UITexture debrisPrefab;

    ShootingGameStage shootingGameStage;

    Dictionary<string, Asset> assetDictionary;

    CallBackPerInterval callbackPerInterval;

    PlainView debrisView;

    GameObjectPool gameObjectPool;

    /// <summary>
    /// Receives the negated x of the scroll view's local position whenever its visible range
    /// changes; if it is left null, nothing is reported.
    /// </summary>
    public ShootingGameStageBackgroundView.FloatDelegate OnChangeTimelinePosition;

    /// <summary>
    /// Furthest scroll x allowed, computed in SetUpScrollView; each tick's advance is clamped to
    /// it.
    /// </summary>
    float stageEndPositionX;

    /// <summary>
    /// Gets the prefab.
    /// </summary>
    /// <value>The prefab.</value>
    public static GameObject Prefab
    {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameStageBackgroundView");
        }
    }

    /// <summary>
    /// 初期化する.
    /// </summary>
    /// <param name="shootingGameStage">Shooting game stage.</param>
    /// <param name="assetDictionary">Asset dictionary.</param>
    public void Initialize(ShootingGameStage shootingGameStage, Dictionary<string, Asset> assetDictionary)
    {
        // Both fields must be set before SetUpScrollView, which reads the stage's backgrounds and
        // passes the asset dictionary to each item.
        this.shootingGameStage = shootingGameStage;
        this.assetDictionary = assetDictionary;

        SetUpScrollView();

        // デブリコンテナ
        debrisView = this.ParentController().AddView<PlainView>(PlainView.Prefab, (LayerDefine.LayerDepth)(this.Layer.LayerDepth + 1));
        // Debris sprites are pooled under a separate view one layer depth above this one, so they
        // draw over the background.
        gameObjectPool = GameObjectPool.Create(debrisPrefab.gameObject, debrisView.Layer.gameObject);

        // The callback is only configured here; MoveForward and Pause switch it through Doing.
        callbackPerInterval = gameObject.AddMissingComponent<CallBackPerInterval>();
        callbackPerInterval.Interval = 0.01f;
        callbackPerInterval.Callback = () => {
            // 背景の移動
            Vector2 nextScrollViewPosition = scrollView.ScrollPosition;
            // Each tick advances by the stage speed and stops at stageEndPositionX. With an end of
            // 2000, a position of 1998 and a speed of 5, the next position is 2000, not 2003.
            nextScrollViewPosition.x += shootingGameStage.Speed;
            if (nextScrollViewPosition.x >= this.stageEndPositionX) {
                nextScrollViewPosition.x = this.stageEndPositionX;
            }
            scrollView.ScrollPosition = nextScrollViewPosition;

            // デブリ
            int durationSeconds = 3;
            // Unity's integer Range excludes its upper bound, so this picks 0 to 179 and launches
            // a debris sprite with a 1 in 180 chance per tick.
            if (UnityEngine.Random.Range(0, 1 * 60 * durationSeconds) <= 0) {
                GameObject debrisObject = gameObjectPool.TakeObject();

                UITexture debrisTexture = debrisObject.GetComponent<UITexture>();
                UIUtil.TrySetTexture(debrisTexture, this.assetDictionary, this.shootingGameStage.DebrisAssetCode);
                debrisTexture.MakePixelPerfect();

                // 大きさをランダムに変える
                var scale = UnityEngine.Random.Range(0.1f, 1.0f);
                debrisObject.transform.localScale = Vector2.one * scale;

                // 位置をランダムに変える
                float positionY = UnityEngine.Random.Range(LayerUtil.EdgeBottomY(this.Layer), LayerUtil.EdgeTopY(this.Layer));
                // The height is a random point between the layer's bottom and top edges.
                debrisObject.LocalPositionAtY(positionY);

                // The start and end points sit 100 units outside the right and left edges, so
                // debris enters and leaves fully off screen.
                float rightX = LayerUtil.EdgeRightX(this.Layer) + 100.0f;
                float leftX = LayerUtil.EdgeLeftX(this.Layer) - 100.0f;
                float fromSpeed = UnityEngine.Random.Range(3.0f, 7.0f);
                // When the tween finishes, the sprite's position is reset to zero and it goes back
                // to the pool for a later tick to reuse.
                FluentSyntax.Then<TweenVec1>(TweenX.Add(debrisObject, fromSpeed, leftX).From(rightX),
                    delegate() {
                        debrisObject.transform.localPosition = Vector2.zero;
                        gameObjectPool.PutObject(debrisObject);
                    }
                );
            }
        };
    }

    /// <summary>
    /// 移動を開始する.
    /// </summary>
    public void MoveForward()
    {
        // Before Initialize there is no callback, so both this and Pause do nothing.
        if (this.callbackPerInterval == null) {
            return;
        }
        this.callbackPerInterval.Doing = true;
    }

    /// <summary>
    /// 移動を停止する.
    /// </summary>
    public void Pause()
    {
        if (this.callbackPerInterval == null) {
            return;
        }
        this.callbackPerInterval.Doing = false;
    }

    /// <summary>
    /// スクロールビューのセットアップをする.
    /// </summary>
    void SetUpScrollView()
    {
        List<UIWidget> scrollViewItemList = new List<UIWidget>();

        this.stageEndPositionX = 0f;

        UIWidget firstWidget = null;
        UIWidget lastWidget = null;
        // backgroundsの数だけLimitedGridSheetのitemを設定していく
        foreach (ShootingGameStageBackground stageBackground in this.shootingGameStage.ShootingGameStageBackgrounds) {
            for (int i = 0; i < stageBackground.Count; i++) {
                UIWidget widget = CreateScrollViewItem(stageBackground.AssetCode);
                if (firstWidget == null) {
                    firstWidget = widget;
                }
                lastWidget = widget;
                // Sums every item's width, then subtracts half the first and half the last width.
                // Three 1000-wide items give 3000 - 500 - 500 = 2000, which for items laid end to
                // end is the distance between the first and last centers.
                this.stageEndPositionX += widget.localSize.x;
                scrollViewItemList.Add(widget);
            }
        }
        if (firstWidget != null) {
            this.stageEndPositionX -= firstWidget.localSize.x / 2;
        }
        if (lastWidget != null) {
            this.stageEndPositionX -= lastWidget.localSize.x / 2;
        }

        // LimitedGridSheetを設定
        if (!ListUtil.IsNullOrEmpty(scrollViewItemList)) {
            LimitedGridSheet limitedGridSheet = scrollView.gameObject.AddComponent<LimitedGridSheet>();
            limitedGridSheet.Orientation = GridSheet.OrientationType.LeftToRight;
            // Spacing comes from the first item's width only, so every item is laid out at that
            // interval whatever its own width.
            limitedGridSheet.ItemsInterval = scrollViewItemList[0].width;
            limitedGridSheet.Initialize(scrollViewItemList);

            // ScrollViewを設定
            scrollView.Initialize(limitedGridSheet, SimpleScrollView.Style.Smooth);
            scrollView.SetMovements(true, false);
            scrollView.HorizontalAlign = SimpleScrollView.HorizontalAlignType.Left;
            scrollView.ScrollPosition = Vector2.zero;
            scrollView.OnChangeVisibleRange = delegate(Rect _rect) {
                if (this.OnChangeTimelinePosition != null) {
                    // Negated so that a scroll view shifted 500 units left reports 500.
                    float x = scrollView.transform.localPosition.x * -1.0f;
                    this.OnChangeTimelinePosition(x);
                }
            };   
        }
    }

    UIWidget CreateScrollViewItem(string assetCode)
    {
        // Each item is a new instance parented to the scroll view; its UIWidget supplies the width
        // summed above.
        GameObject scrollViewItemObject = GameObjectUtil.CreateGameObject(shootingGameStageBackgroundViewItemPrefab.gameObject, scrollView.gameObject);
        ShootingGameStageBackgroundViewItem scrollViewItem = scrollViewItemObject.GetComponent<ShootingGameStageBackgroundViewItem>();
        scrollViewItem.Initialize(assetCode, this.assetDictionary);
        return scrollViewItemObject.GetComponent<UIWidget>();
    }
}
