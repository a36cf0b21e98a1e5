/*
 * Forwards NGUI click, press and drag messages to delegates, adding the touch point converted into
 * this object's local space. Get returns the existing listener or attaches one, so callers can
 * assign delegates without adding duplicate components. Each message is dropped while this
 * component or its Collider is disabled.
 */
using UnityEngine;

/// <summary>
/// NGUI のタッチイベント (OnClick / OnPress / OnDrag) を位置付きで受け取るリスナー
/// 位置はこの GameObject (レイヤー) のローカル座標
/// </summary>
public class TouchEventListener : MonoBehaviour
{
    public delegate void VectorDelegate(GameObject go, Vector2 position);
    public delegate void BoolDelegate(GameObject go, Vector2 position, bool pressed);
    public delegate void DragDelegate(GameObject go, Vector2 position, Vector2 delta);

    public VectorDelegate onClick;
    public BoolDelegate onPress;
    public DragDelegate onDrag;

    /// <summary>
    /// GameObject のリスナー (無ければ追加する)
    /// </summary>
    public static TouchEventListener Get(GameObject go)
    {
        var listener = go.GetComponent<TouchEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<TouchEventListener>();
        }
        return listener;
    }

    void OnClick()
    {
        if (!IsAvailable())
        {
            return;
        }
        if (onClick != null)
        {
            onClick(gameObject, CurrentPosition());
        }
    }

    void OnPress(bool pressed)
    {
        if (!IsAvailable())
        {
            return;
        }
        if (onPress != null)
        {
            onPress(gameObject, CurrentPosition(), pressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!IsAvailable())
        {
            return;
        }
        if (onDrag != null)
        {
            onDrag(gameObject, CurrentPosition(), delta);
        }
    }

    private bool IsAvailable()
    {
        if (!enabled)
        {
            return false;
        }
        var col = GetComponent<Collider>();
        // An object with no Collider at all counts as available.
        return col == null || col.enabled;
    }

    // タッチ位置 (ワールド座標) をこの GameObject のローカル座標にする
    private Vector2 CurrentPosition()
    {
        // UICamera.lastWorldPosition holds the world point of the latest NGUI event.
        // InverseTransformPoint takes this object's position, rotation and scale into account, and
        // the conversion to Vector2 drops z.
        return transform.InverseTransformPoint(UICamera.lastWorldPosition);
    }
}
