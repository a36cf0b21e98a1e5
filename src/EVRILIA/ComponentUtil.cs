using UnityEngine;

/// <summary>
/// ComponentUti
/// </summary>
public class ComponentUtil
{
    /// <summary>
    /// target Get
    /// </summary>
    /// <returns>if Null, Add</returns>
    public static T GetComponent<T>(GameObject target) where T : Component
    {
        // Returns the existing component or adds one. A null target throws.
        T component = target.GetComponent<T>();
        if (component == null)
        {
            component = target.AddComponent<T>();
        }
        return component;
    }
}
