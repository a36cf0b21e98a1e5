// Stand-in for NGUI's NGUITools (NGUI plug-in): helpers over game objects.
using UnityEngine;

public static class NGUITools
{
    // The object's component of that type, added when it has none.
    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }
}
