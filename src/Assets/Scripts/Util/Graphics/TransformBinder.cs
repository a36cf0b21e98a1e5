/*
 * Makes this transform follow another object's position and scale in every LateUpdate, with
 * optional position and scale offsets and an optional rotation offset. Each Bind overload stores
 * the target and offsets and applies them at once. UnBind stops following and leaves the last
 * applied values.
 */
using UnityEngine;

/// <summary>
/// 別のレイヤーにある GameObject (SpriteStudio のパーツなど) に毎フレーム位置と拡縮を合わせる
/// </summary>
public class TransformBinder : MonoBehaviour
{
    private Transform target;
    private Vector2 positionOffset;
    private Vector2 scaleOffset;
    /// <summary>
    /// Null unless the four-argument Bind supplied it; rotation is copied from the target only when
    /// this is set.
    /// </summary>
    private Quaternion? rotationOffset;

    public void Bind(GameObject target)
    {
        Bind(target, Vector2.zero, Vector2.zero);
    }

    public void Bind(GameObject target, Vector2 positionOffset)
    {
        Bind(target, positionOffset, Vector2.zero);
    }

    public void Bind(GameObject target, Vector2 positionOffset, Vector2 scaleOffset)
    {
        this.target = (target != null) ? target.transform : null;
        this.positionOffset = positionOffset;
        this.scaleOffset = scaleOffset;
        this.rotationOffset = null;
        Follow();
    }

    public void Bind(GameObject target, Vector2 positionOffset, Vector2 scaleOffset, Quaternion rotationOffset)
    {
        Bind(target, positionOffset, scaleOffset);
        // The three-argument Bind resets rotationOffset to null, so the rotation must be assigned
        // afterwards and Follow run again.
        this.rotationOffset = rotationOffset;
        Follow();
    }

    public void UnBind()
    {
        target = null;
    }

    void LateUpdate()
    {
        Follow();
    }

    private void Follow()
    {
        if (target == null)
        {
            return;
        }
        var t = transform;
        var parent = t.parent;

        // 位置: 対象のワールド位置をこちらのローカル座標にしてずらす
        Vector3 localPosition = (parent != null) ? parent.InverseTransformPoint(target.position) : target.position;
        // The current local z is kept, so only x and y follow the target.
        t.localPosition = new Vector3(localPosition.x + positionOffset.x, localPosition.y + positionOffset.y, t.localPosition.z);

        // 拡縮: 対象の見た目の拡縮をこちらの親に対する拡縮にしてずらす
        var targetScale = target.lossyScale;
        var parentScale = (parent != null) ? parent.lossyScale : Vector3.one;
        t.localScale = new Vector3(
            Ratio(targetScale.x, parentScale.x) + scaleOffset.x,
            Ratio(targetScale.y, parentScale.y) + scaleOffset.y,
            t.localScale.z);

        if (rotationOffset.HasValue)
        {
            t.rotation = target.rotation * rotationOffset.Value;
        }
    }

    private static float Ratio(float value, float baseValue)
    {
        // A zero parent scale would divide by zero, so the raw target value is used instead.
        return (baseValue == 0f) ? value : value / baseValue;
    }
}
