using UnityEngine;

/// <summary>
/// Axis-aligned box whose sides are optional; a null side leaves that direction unbounded.
/// </summary>
public struct BoundaryType {
    public BoundaryType(float? left, float? right, float? bottom, float? top) {
        Left = left;
        Right = right;
        Bottom = bottom;
        Top = top;
    }
    public float? Left;
    public float? Right;
    public float? Bottom;
    public float? Top;

    public bool Contains(Vector2 point) {
        // A point lying exactly on a side counts as inside.
        if (Left != null && Left > point.x || Right != null && Right < point.x || Bottom != null && Bottom > point.y || Top != null && Top < point.y) {
            return false;
        }
        return true;
    }

    public Vector2 Clamp(Vector2 point) {
        // Each axis moves at most once: with Left 0 and Right 100, x = -20 becomes 0 and x = 150
        // becomes 100.
        if (Left != null && Left > point.x) point.x = Left.Value;
        else if (Right != null && Right < point.x) point.x = Right.Value;

        if (Bottom != null && Bottom > point.y) point.y = Bottom.Value;
        else if (Top != null && Top < point.y) point.y = Top.Value;

        return point;
    }
}
