// Stand-in for NGUI's containers: UIPanel (clip offset, depth, sorting order, alpha), UIScrollView
// and SpringPanel (kept values: nothing drags a scroll view here, so nothing springs), UIGrid (lays
// out its children in cells) and UIRoot (the pixel size adjustment).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] Vector2 mClipOffset;
    [SerializeField] int mDepth;
    [SerializeField] int mSortingOrder;

    public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
    // Moves the clip region; the game shifts it with the panel's position to scroll a list.
    public Vector2 clipOffset { get => mClipOffset; set => mClipOffset = value; }
    public int depth { get => mDepth; set => mDepth = value; }
    public int sortingOrder { get => mSortingOrder; set => mSortingOrder = value; }
}

public class UIScrollView : MonoBehaviour
{
    // Whether a drag that ends outside the panel springs back; kept as set.
    public bool restrictWithinPanel = true;
}

// The component NGUI adds to a panel to spring it back into place after a drag.
public class SpringPanel : MonoBehaviour { }

// Lays its children out in cells of cellWidth x cellHeight, left to right and top down from the
// grid's origin (Horizontal; Vertical runs top down first), maxPerLine to a line (0: one line),
// keeping each child's z. As in NGUI: Reposition() at once, or repositionNow = true for the next
// Update; the grid also lays out once on Start; onReposition is called after each layout.
// GetChildList() is the children in layout order: onCustomSort's order when the game sets one
// (stable), else their order under the grid; hideInactive leaves out the inactive ones.
public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();
    public enum Arrangement { Horizontal }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = false;
    public OnReposition onReposition;
    public Comparison<Transform> onCustomSort;

    public bool repositionNow { set { if (value) enabled = true; } }

    void Start() { Reposition(); enabled = false; }
    void Update() { Reposition(); enabled = false; }

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            var t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (onCustomSort != null)
        {
            var cmp = Comparer<Transform>.Create(onCustomSort);
            list = list.OrderBy(t => t, cmp).ToList();
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        var list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (var t in GetChildList())
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
        }
        onReposition?.Invoke();
    }
}

// The UI's root. pixelSizeAdjustment turns screen pixels into UI units: the height the UI is laid
// out for over the screen's height (a root that fits the height, as the game's scene holds it).
public class UIRoot : MonoBehaviour
{
    public int manualHeight = 1280;

    public float pixelSizeAdjustment => (float)manualHeight / Mathf.Max(2, Screen.height);

    // The adjustment of the root above `go` (active or not), 1 without one.
    public static float GetPixelSizeAdjustment(GameObject go)
    {
        for (var t = go ? go.transform : null; t != null; t = t.parent)
        {
            var root = t.GetComponent<UIRoot>();
            if (root != null) return root.pixelSizeAdjustment;
        }
        return 1f;
    }
}
