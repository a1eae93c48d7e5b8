// NGUI replacement: layout components (UIAnchor, UIStretch, UITable).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Camera uiCamera;
    public Side side = Side.Center;
    /// <summary>Offset from the side's point as a fraction of the camera's pixel size.</summary>
    public Vector2 relativeOffset = Vector2.zero;

    void Start()
    {
        if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    void Update()
    {
        if (uiCamera == null) return;
        Rect r = NGUITools.PixelRect(uiCamera);
        float x = r.x + r.width * 0.5f, y = r.y + r.height * 0.5f;
        if (side == Side.Left || side == Side.TopLeft || side == Side.BottomLeft) x = r.x;
        if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight) x = r.x + r.width;
        if (side == Side.Top || side == Side.TopLeft || side == Side.TopRight) y = r.y + r.height;
        if (side == Side.Bottom || side == Side.BottomLeft || side == Side.BottomRight) y = r.y;
        x += relativeOffset.x * r.width;
        y += relativeOffset.y * r.height;
        if (uiCamera.orthographic)
        {
            x = (float)Math.Round(x);
            y = (float)Math.Round(y);
        }
        float depth = uiCamera.WorldToScreenPoint(transform.position).z;
        transform.position = uiCamera.ScreenToWorldPoint(new Vector3(x, y, depth));
    }
}

public class UIStretch : MonoBehaviour
{
    public enum Style { None, Horizontal, Vertical, Both, BasedOnHeight }

    public Camera uiCamera;
    public Style style = Style.None;
    /// <summary>Size as a fraction of the camera's pixel size (a field, as scripts assign relativeSize.y directly).</summary>
    public Vector2 relativeSize = Vector2.one;

    void Start()
    {
        if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    void Update()
    {
        if (uiCamera == null || style == Style.None) return;
        Rect r = NGUITools.PixelRect(uiCamera);
        Vector3 scale = transform.localScale;
        if (style == Style.BasedOnHeight)
        {
            scale.x = relativeSize.x * r.height;
            scale.y = relativeSize.y * r.height;
        }
        else
        {
            if (style == Style.Horizontal || style == Style.Both) scale.x = relativeSize.x * r.width;
            if (style == Style.Vertical || style == Style.Both) scale.y = relativeSize.y * r.height;
        }
        transform.localScale = scale;
    }
}

public class UITable : MonoBehaviour
{
    /// <summary>Cells per row; 0 puts every child in one row.</summary>
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start()
    {
        Reposition();
    }

    void LateUpdate()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>The children the table lays out, sorted by name when sorted is set.</summary>
    List<Transform> GetChildren()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
            if (child.parent == transform && (!hideInactive || child.gameObject.activeInHierarchy)) list.Add(child);
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    /// <summary>Lays the children out left to right in rows of `columns`, rows going down -Y, each cell as wide
    /// as its column's widest child and as tall as its row's tallest, with padding around every cell.</summary>
    public void Reposition()
    {
        List<Transform> list = GetChildren();
        int perRow = columns > 0 ? columns : Math.Max(1, list.Count);
        int rows = (list.Count + perRow - 1) / perRow;
        Bounds[] cells = new Bounds[list.Count];
        float[] colWidth = new float[perRow];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < list.Count; i++)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
            Vector3 s = list[i].localScale, p = new Vector3(b.min.x * s.x, b.min.y * s.y, 0f), q = new Vector3(b.max.x * s.x, b.max.y * s.y, 0f);
            // A negative scale flips the box; keep min below max.
            Vector3 min = new Vector3(Mathf.Min(p.x, q.x), Mathf.Min(p.y, q.y), 0f), max = new Vector3(Mathf.Max(p.x, q.x), Mathf.Max(p.y, q.y), 0f);
            cells[i] = new Bounds((min + max) * 0.5f, max - min);
            colWidth[i % perRow] = Mathf.Max(colWidth[i % perRow], b.size.x);
            rowHeight[i / perRow] = Mathf.Max(rowHeight[i / perRow], b.size.y);
        }
        float top = 0f;
        for (int row = 0; row < rows; row++)
        {
            float left = 0f;
            for (int col = 0; col < perRow && row * perRow + col < list.Count; col++)
            {
                int i = row * perRow + col;
                Vector3 pos = list[i].localPosition;
                // The child's bounds' top-left corner goes to the cell's top-left corner inside the padding.
                pos.x = left + padding.x - cells[i].min.x;
                pos.y = -top - padding.y - cells[i].max.y;
                list[i].localPosition = pos;
                left += colWidth[col] + padding.x * 2f;
            }
            top += rowHeight[row] + padding.y * 2f;
        }
    }
}
