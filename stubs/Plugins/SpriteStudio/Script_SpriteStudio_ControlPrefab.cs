// Stand-in for SpriteStudio 5 Player for Unity's Script_SpriteStudio_ControlPrefab (prefab controller component).
using UnityEngine;

/// <summary>
/// Holds the animation prefab it controls; once in the scene it instantiates that prefab under itself
/// and becomes the control object of the instance's root.
/// </summary>
public class Script_SpriteStudio_ControlPrefab : MonoBehaviour
{
    public Object PrefabUnderControl;

    GameObject instance;

    void Start()
    {
        GameObject prefab = PrefabUnderControl as GameObject;
        if (prefab == null || instance != null)
        {
            return;
        }
        instance = (GameObject)Instantiate(prefab, transform);
        instance.name = prefab.name;
        foreach (Script_SpriteStudio_Root root in instance.GetComponentsInChildren<Script_SpriteStudio_Root>(true))
        {
            root.InstanceGameObjectControl = gameObject;
        }
    }
}
