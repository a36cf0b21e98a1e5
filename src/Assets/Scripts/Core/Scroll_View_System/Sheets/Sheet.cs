/*
 * Default sheet that does nothing: it ignores range updates, reports no boundary, and returns null
 * for the snap point and every focus point, so subclasses override only what they support.
 */
using UnityEngine;

public abstract class Sheet : MonoBehaviour {
    public virtual void UpdateVisibleRange(Rect range) { /* do nothing */ }

    public virtual BoundaryType Boundary {
        get {
            return new BoundaryType();
        }
    }

    public virtual Vector2? PointToSnap { get { return null; } }

    public virtual Vector2? PreviousFocusPoint { get { return null; } }
    public virtual Vector2? NextFocusPoint { get { return null; } }

    public virtual Vector2? LeftFocusPoint { get { return null; } }
    public virtual Vector2? RightFocusPoint { get { return null; } }

    public virtual Vector2? UpFocusPoint { get { return null; } }
    public virtual Vector2? DownFocusPoint { get { return null; } }
}
