/*
 * Lets the player drag their ship around the view's layer, keeping the ship's whole body inside
 * the layer's edges.
 */
using UnityEngine;
using GameKit;

public class ShootingGameShipOperationView : PlainView {

    // === Prefab ===

    public static GameObject Prefab {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameShipOperationView");
        }
    }

    // === Properties ===

    public ShootingGameShipObject Ship {
        get;
        set;
    }

    // === Methods ===

    public void Initialize() {
        // The edges are read once here, so they are not updated if the layer is later resized.
        float minX = LayerUtil.EdgeLeftX(Layer);
        float maxX = LayerUtil.EdgeRightX(Layer);
        float minY = LayerUtil.EdgeBottomY(Layer);
        float maxY = LayerUtil.EdgeTopY(Layer); 
        TouchEventListener tel = NGUITools.AddMissingComponent<TouchEventListener>(Layer.gameObject);
        tel.onDrag = delegate(GameObject _go, Vector2 _pos, Vector2 _delta) {
            if (Ship != null) {
                // 単純に座標に依存するビューは画面端に行きすぎないように手動で操作する必要があるため, 画面端処理はここで行う.
                Vector3 pos = Ship.gameObject.transform.localPosition;
                // The position the ship would reach if the full drag delta were applied on each
                // axis.
                float x = pos.x + _delta.x;
                float y = pos.y + _delta.y;
                Vector2 shipSize = Ship.GetComponent<UIWidget>().localSize;
                float shipHalfWidth = shipSize.x / 2;
                float shipHalfHeight = shipSize.y / 2;
                // Each axis is checked on its own, and a move that would cross an edge is dropped
                // entirely rather than clamped. For example, with a left edge at −320 and a ship
                // 40 wide, x must stay at −300 or more. A ship at −295 dragged by −10 does not
                // move on x, even though it could have moved 5.
                if (minX + shipHalfWidth <= x && x <= maxX - shipHalfWidth) {
                    PositionUtil.AddLocalPositionX(Ship.gameObject, _delta.x);
                }
                if (minY + shipHalfHeight <= y && y <= maxY - shipHalfHeight) {
                    PositionUtil.AddLocalPositionY(Ship.gameObject, _delta.y);
                }
            }
        };
    }
}
