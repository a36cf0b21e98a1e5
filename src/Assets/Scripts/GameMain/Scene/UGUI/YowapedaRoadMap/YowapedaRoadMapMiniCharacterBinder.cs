/*
 * Attaches a TransformBinder to a given object, adding one only if it is missing, and binds it to
 * the left or right serialized anchor.
 */
using UnityEngine;

public class YowapedaRoadMapMiniCharacterBinder : MonoBehaviour
{
    [SerializeField]
    Transform left;

    [SerializeField]
    Transform right;

    public void BindToLeft(GameObject source)
    {
        Bind(source, left);
    }

    public void BindToRight(GameObject source)
    {
        Bind(source, right);
    }

    private void Bind(GameObject source, Transform target)
    {
        var binder = NGUITools.AddMissingComponent<TransformBinder>(source);
        binder.Bind(target.gameObject);
    }
}
