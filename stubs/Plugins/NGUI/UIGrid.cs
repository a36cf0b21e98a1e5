// Stand-in for NGUI's UIGrid (NGUI plug-in): places its children in cells of a fixed size, in rows or columns.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
        CellSnap,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public delegate void OnReposition();

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

    // Cells per line (row when horizontal, column when vertical); 0 for one line.
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    // Run after every Reposition.
    public OnReposition onReposition;

    // Set to place the children on the next frame.
    public bool repositionNow = false;

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // The children to place, in order (inactive ones left out when hideInactive).
    public List<Transform> GetChildList()
    {
        Transform t = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (hideInactive && !child.gameObject.activeSelf) continue;
            list.Add(child);
        }
        switch (sorting)
        {
            case Sorting.Alphabetic:
                StableSort(list, (a, b) => string.CompareOrdinal(a.name, b.name));
                break;
            case Sorting.Horizontal:
                StableSort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
                break;
            case Sorting.Vertical:
                StableSort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
                break;
        }
        return list;
    }

    // Makes the transform a child and places the children again.
    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.parent = transform;
        Place(GetChildList());
    }

    // Places the other children as if the transform were gone; false when it is not one of them.
    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        if (!list.Remove(t)) return false;
        Place(list);
        return true;
    }

    // Places the children now.
    public virtual void Reposition()
    {
        repositionNow = false;
        Place(GetChildList());
        if (onReposition != null) onReposition();
    }

    private void Place(List<Transform> list)
    {
        int x = 0;
        int y = 0;
        int maxX = 0;
        int maxY = 0;
        foreach (Transform child in list)
        {
            float z = child.localPosition.z;
            Vector3 pos;
            if (arrangement == Arrangement.CellSnap)
            {
                Vector3 p = child.localPosition;
                float px = cellWidth > 0f ? Mathf.Round(p.x / cellWidth) * cellWidth : p.x;
                float py = cellHeight > 0f ? Mathf.Round(p.y / cellHeight) * cellHeight : p.y;
                child.localPosition = new Vector3(px, py, z);
                continue;
            }
            if (arrangement == Arrangement.Horizontal) pos = new Vector3(cellWidth * x, -cellHeight * y, z);
            else pos = new Vector3(cellWidth * y, -cellHeight * x, z);
            child.localPosition = pos;
            maxX = Math.Max(maxX, x);
            maxY = Math.Max(maxY, y);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                y++;
            }
        }
        if (pivot == UIWidget.Pivot.TopLeft || arrangement == Arrangement.CellSnap || list.Count == 0) return;
        // Shift everything so that the grid's pivot point sits at the origin.
        Vector2 po = UIWidget.GetPivotOffset(pivot);
        float fx, fy;
        if (arrangement == Arrangement.Horizontal)
        {
            fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
            fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
        }
        else
        {
            fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
            fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
        }
        foreach (Transform child in list)
        {
            Vector3 p = child.localPosition;
            child.localPosition = new Vector3(p.x - fx, p.y - fy, p.z);
        }
    }

    private static void StableSort(List<Transform> list, Comparison<Transform> comparison)
    {
        List<Transform> copy = new List<Transform>(list);
        list.Clear();
        int index = 0;
        Dictionary<Transform, int> order = new Dictionary<Transform, int>();
        foreach (Transform t in copy) order[t] = index++;
        copy.Sort((a, b) =>
        {
            int c = comparison(a, b);
            return c != 0 ? c : order[a].CompareTo(order[b]);
        });
        list.AddRange(copy);
    }
}
