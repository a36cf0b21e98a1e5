// Stand-in for NGUI's UIEventListener (NGUI plug-in): forwards the clicks its object receives to a delegate.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    // The object's listener, added when it has none.
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    // Sent by a tap: calls onClick unless the object's collider is switched off.
    public void OnClick()
    {
        Collider col = GetComponent<Collider>();
        if (col != null && !col.enabled) return;
        if (onClick != null) onClick(gameObject);
    }
}
