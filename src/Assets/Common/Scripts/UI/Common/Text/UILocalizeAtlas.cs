/*
 * Points the sibling UISprite at an atlas chosen by localization, using the localized text for key
 * as the Resources path of an atlas prefab.
 */
using GameKit;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
[AddComponentMenu("NGUI/UI/Localize")]
public class UILocalizeAtlas : MonoBehaviour
{
    public string key;

    bool mStarted = false;

    public string value
    {
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                UISprite sprite = GetComponent<UISprite>();

                if (sprite != null)
                {
                    // The prefab path comes from the localized text for key, which is also what
                    // OnLocalize passes in.
                    GameObject prefab = Resources.Load<GameObject>(Localization.Get(key));
                    sprite.atlas = prefab.GetComponent<UIAtlas>();
                }
            }
        }
    }

    void OnEnable() { if (mStarted) OnLocalize(); }
    void Start() { mStarted = true; OnLocalize(); }

    void OnLocalize()
    {
        if (!string.IsNullOrEmpty(key))
        {
            this.value = Localization.Get(key);
        }
    }
}
