// Stand-in for 2D Toolkit's UI pieces the game uses: the progress bar (keeps its value), the
// layout base classes behind the game's tk2dUILayoutContainerSizer (bounds in local space; a
// container lays its items out whenever its bounds change) and tk2dUITime (unscaled frame time).
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
    public tk2dSlicedSprite slicedSpriteBar;
    float percent;

    // The bar's value, 0..1.
    public float Value { get => percent; set => percent = Mathf.Clamp01(value); }

    // The bar sprite the prefab would hold: a child carrying a sliced sprite.
    void Awake()
    {
        if (slicedSpriteBar != null) return;
        var bar = new GameObject("slicedSpriteBar");
        bar.transform.SetParent(transform, false);
        slicedSpriteBar = bar.AddComponent<tk2dSlicedSprite>();
    }
}

[Serializable]
public class tk2dUILayoutItem
{
    public GameObject gameObj;
    public tk2dUILayout layout;
    public bool fixedSize;
    public float fillPercentage = -1f;
    public float sizeProportion = 1f;
}

public class tk2dUILayout : MonoBehaviour
{
    public Vector3 bMin = new Vector3(0f, -1f, 0f), bMax = new Vector3(1f, 0f, 0f);
    public List<tk2dUILayoutItem> layoutItems = new List<tk2dUILayoutItem>();

    // New bounds given as world points.
    public void SetBounds(Vector3 pMin, Vector3 pMax)
    {
        var toLocal = transform.worldToLocalMatrix;
        Reshape(toLocal.MultiplyPoint(pMin) - bMin, toLocal.MultiplyPoint(pMax) - bMax, true);
    }

    public virtual void Reshape(Vector3 dMin, Vector3 dMax, bool updateChildren) { bMin += dMin; bMax += dMax; }
}

public abstract class tk2dUILayoutContainer : tk2dUILayout
{
    protected Vector2 innerSize = Vector2.zero;
    protected abstract void DoChildLayout();

    public override void Reshape(Vector3 dMin, Vector3 dMax, bool updateChildren)
    {
        base.Reshape(dMin, dMax, updateChildren);
        DoChildLayout();
    }
}

public static class tk2dUITime
{
    public static float deltaTime => Time.unscaledDeltaTime;
}
