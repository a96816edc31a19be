// Stand-in for 2D Toolkit's sprites: the sprite collection (definitions by name, materials), the
// sprite components (tk2dSprite, tk2dTiledSprite, tk2dSlicedSprite), tk2dTextMesh and the sprite
// animator. They keep their values (sprite id and name, scale, dimensions, colour, text, sorting
// order) and draw nothing. The art is missing, so a sprite set by a name its collection lacks gets
// a blank 1x1 definition of that name; sprite id 0 is a blank unnamed sprite in every collection.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
    internal Bounds bounds = new Bounds(new Vector3(0.5f, 0.5f, 0f), new Vector3(1f, 1f, 0f));  // lower-left corner at the origin
    public Bounds GetBounds() => bounds;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public Material[] materials = { new Material(Shader.Find("tk2d/BlendVertexColor")) };
    readonly List<tk2dSpriteDefinition> definitions = new List<tk2dSpriteDefinition> { new tk2dSpriteDefinition { name = "" } };

    public int GetSpriteIdByName(string name) { int id = IndexOf(name); return id < 0 ? 0 : id; }

    internal int IndexOf(string name) => string.IsNullOrEmpty(name) ? -1 : definitions.FindIndex(d => d.name == name);
    internal int AddBlank(string name) { definitions.Add(new tk2dSpriteDefinition { name = name }); return definitions.Count - 1; }
    internal tk2dSpriteDefinition Definition(int id) => id >= 0 && id < definitions.Count ? definitions[id] : definitions[0];
}

// 2D Toolkit's renderer components require a MeshRenderer beside them; SortingOrder is its order.
internal static class tk2dRenderers
{
    internal static void Require(GameObject go) { if (go.GetComponent<MeshRenderer>() == null) go.AddComponent<MeshRenderer>(); }
    internal static void SetOrder(GameObject go, int order) { var r = go.GetComponent<MeshRenderer>(); if (r != null) r.sortingOrder = order; }
}

public abstract class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor { LowerLeft, UpperLeft }

    [SerializeField] tk2dSpriteCollectionData collection;
    [SerializeField] int sortingOrder;
    [SerializeField] int _spriteId;
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;

    public tk2dSpriteCollectionData Collection { get => collection; set => collection = value; }
    public tk2dSpriteDefinition CurrentSprite => collection != null ? collection.Definition(_spriteId) : null;
    public Color color { get => _color; set => _color = value; }
    public Vector3 scale { get => _scale; set => _scale = value; }
    public int SortingOrder { get => sortingOrder; set { sortingOrder = value; tk2dRenderers.SetOrder(gameObject, value); } }

    void Awake() => tk2dRenderers.Require(gameObject);

    public bool SetSprite(string spriteName)
    {
        if (collection == null) { Debug.LogError("SetSprite - no sprite collection to find " + spriteName + " in"); return false; }
        int id = collection.IndexOf(spriteName);
        _spriteId = id >= 0 ? id : collection.AddBlank(spriteName);
        return true;
    }

    // One texel to one screen pixel: the stand-in's camera is 1:1, so the scale's size becomes 1.
    public void MakePixelPerfect() => _scale = new Vector3(Mathf.Sign(_scale.x), Mathf.Sign(_scale.y), _scale.z);
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dTiledSprite : tk2dBaseSprite
{
    [SerializeField] Anchor _anchor = Anchor.LowerLeft;
    [SerializeField] Vector2 _dimensions = new Vector2(50f, 50f);
    public Anchor anchor { get => _anchor; set => _anchor = value; }
    public Vector2 dimensions { get => _dimensions; set => _dimensions = value; }
}

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = "";
    [SerializeField] int sortingOrder;
    public string text { get => _text; set => _text = value ?? ""; }
    public int SortingOrder { get => sortingOrder; set { sortingOrder = value; tk2dRenderers.SetOrder(gameObject, value); } }

    void Awake() => tk2dRenderers.Require(gameObject);
}

// Without clips nothing changes frame; the animator's clock still runs (scaled time, or whatever a
// subclass passes to UpdateAnimation).
public class tk2dSpriteAnimator : MonoBehaviour
{
    public float ClipTimeSeconds { get; private set; }
    public virtual void LateUpdate() => UpdateAnimation(Time.deltaTime);
    public void UpdateAnimation(float deltaTime) => ClipTimeSeconds += deltaTime;
}
