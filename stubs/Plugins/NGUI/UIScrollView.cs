// Stand-in for NGUI's UIScrollView (NGUI plug-in): moves its content (its children) inside its panel's clip region.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

    private UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || movement == Movement.Custom; }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted || movement == Movement.Custom; }
    }

    // Moves the content by the offset (in the parent's space), keeping the clip region where it was on screen.
    public virtual void MoveRelative(Vector3 relative)
    {
        Transform t = transform;
        t.localPosition = t.localPosition + relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 offset = p.clipOffset;
            p.clipOffset = new Vector2(offset.x - relative.x, offset.y - relative.y);
        }
    }

    // Puts the content's corner named by contentPivot at the same corner of the view.
    public void ResetPosition()
    {
        Vector3 min, max, viewMin, viewMax;
        if (!GetBounds(out min, out max) || !GetView(out viewMin, out viewMax)) return;
        Vector2 pivot = UIWidget.GetPivotOffset(contentPivot);
        float dx = 0f;
        float dy = 0f;
        if (canMoveHorizontally)
        {
            dx = Mathf.Lerp(viewMin.x, viewMax.x, pivot.x) - Mathf.Lerp(min.x, max.x, pivot.x);
        }
        if (canMoveVertically)
        {
            dy = Mathf.Lerp(viewMin.y, viewMax.y, pivot.y) - Mathf.Lerp(min.y, max.y, pivot.y);
        }
        if (dx != 0f || dy != 0f) MoveRelative(new Vector3(dx, dy, 0f));
    }

    // Moves the content back so that it covers the view as far as it can; true when it had to move.
    public bool RestrictWithinBounds(bool instant)
    {
        Vector3 min, max, viewMin, viewMax;
        if (!GetBounds(out min, out max) || !GetView(out viewMin, out viewMax)) return false;
        float dx = Constrain(min.x, max.x, viewMin.x, viewMax.x);
        float dy = Constrain(min.y, max.y, viewMin.y, viewMax.y);
        if (!canMoveHorizontally) dx = 0f;
        if (!canMoveVertically) dy = 0f;
        if (dx * dx + dy * dy <= 0.1f) return false;
        MoveRelative(new Vector3(dx, dy, 0f));
        return true;
    }

    // Offset that keeps [min, max] over [areaMin, areaMax] (or inside it, when the content is smaller).
    private static float Constrain(float min, float max, float areaMin, float areaMax)
    {
        float content = max - min;
        float area = areaMax - areaMin;
        if (content > area)
        {
            float diff = content - area;
            areaMin -= diff;
            areaMax += diff;
        }
        float offset = 0f;
        if (min < areaMin) offset += areaMin - min;
        if (max > areaMax) offset -= max - areaMax;
        return offset;
    }

    // Bounds of the visible widgets under the scroll view, in its own space.
    private bool GetBounds(out Vector3 min, out Vector3 max)
    {
        min = Vector3.zero;
        max = Vector3.zero;
        bool found = false;
        Transform t = transform;
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        if (widgets == null) return false;
        foreach (UIWidget w in widgets)
        {
            if (w == null || !w.enabled) continue;
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 p = t.InverseTransformPoint(corner);
                if (!found)
                {
                    min = p;
                    max = p;
                    found = true;
                    continue;
                }
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }
        return found;
    }

    // The panel's visible region in its own space, without the soft edges.
    private bool GetView(out Vector3 min, out Vector3 max)
    {
        min = Vector3.zero;
        max = Vector3.zero;
        UIPanel p = panel;
        if (p == null) return false;
        Vector3[] corners = p.localCorners;
        min = corners[0];
        max = corners[2];
        if (p.clipping == UIPanel.Clipping.SoftClip)
        {
            Vector2 soft = p.clipSoftness;
            min = new Vector3(min.x + soft.x, min.y + soft.y, min.z);
            max = new Vector3(max.x - soft.x, max.y - soft.y, max.z);
        }
        return true;
    }
}
