/*
 * Tweens a float with iTween.ValueTo and hands each intermediate value to a callback. When the
 * tween ends, it removes itself from the GameObject.
 */
using System;
using System.Collections;
using UnityEngine;

public class ChangeValueFunction : MonoBehaviour
{
    Action<float> onUpdate;

    /// <summary>
    /// フレームごとにからの値を呼び出す
    /// </summary>
    public void Initialize(float from, float to, float interval, Action<float> onUpdate)
    {
        this.Initialize(from, to, interval, iTween.EaseType.linear, onUpdate);
    }

    /// <summary>
    /// フレームごとにからの値を呼び出す
    /// </summary>
    public void Initialize(float from, float to, float interval, iTween.EaseType easeType, Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;

        Hashtable ht = new Hashtable();
        ht.Add("from", from);
        ht.Add("to", to);
        ht.Add("time", interval);
        // iTween calls these methods by name on this GameObject, so renaming update or complete
        // breaks the callbacks.
        ht.Add("onupdate", "update");
        ht.Add("oncomplete", "complete");
        ht.Add("easeType", easeType);

        // Stops any running iTween on this GameObject first, so a new call replaces the previous
        // tween.
        iTween.Stop(this.gameObject);
        iTween.ValueTo(this.gameObject, ht);
    }

    void update(float value)
    {
        if (this.onUpdate != null)
            this.onUpdate(value);
    }

    void complete()
    {
        if (this != null)
            GameObject.Destroy(this);
    }
}
