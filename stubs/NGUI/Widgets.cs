// Stand-in for NGUI's widgets: UIRect (anchors, alpha), UIWidget (colour, depth, size), UISprite
// (atlas and sprite name), UILabel (text and its style), UITexture and UIAtlas. Nothing is drawn:
// each widget keeps the values the game gives it, so the host and the tests can read them (a
// label's text keeps NGUI's [RRGGBB]...[-] colour tags as the game wrote them).
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // One side's anchor: `relative` to the target's side, plus `absolute` pixels. Nothing lays
    // widgets out by their anchors here; the values are kept.
    [System.Serializable]
    public class AnchorPoint
    {
        public float relative;
        public int absolute;
        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mDepth;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;

    public Color color { get => mColor; set => mColor = value; }
    public override float alpha { get => mColor.a; set => mColor.a = value; }
    public int depth { get => mDepth; set => mDepth = value; }
    // As in NGUI, a widget is at least 2 pixels on each side.
    public int width { get => mWidth; set => mWidth = Mathf.Max(2, value); }
    public int height { get => mHeight; set => mHeight = Mathf.Max(2, value); }
    public Vector2 localSize => new Vector2(mWidth, mHeight);
}

// A sprite of an atlas: its rectangle in the atlas texture, in pixels from the top left.
[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x, y, width, height;
}

// An atlas: its texture (a blank placeholder unless set) and the sprites it holds.
public class UIAtlas : MonoBehaviour
{
    [SerializeField] Texture mTexture;
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public Texture texture { get => mTexture ? mTexture : (mTexture = new Texture2D(2, 2)); set => mTexture = value; }
    public UISpriteData GetSprite(string name) => string.IsNullOrEmpty(name) ? null : spriteList.Find(s => s.name == name);
}

public class UISprite : UIWidget
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";

    public UIAtlas atlas { get => mAtlas; set => mAtlas = value; }
    public string spriteName { get => mSpriteName; set => mSpriteName = value ?? ""; }
    public Texture mainTexture => mAtlas ? mAtlas.texture : null;
    // The atlas entry of the current sprite name (null when the atlas doesn't hold it).
    public UISpriteData GetAtlasSprite() => mAtlas ? mAtlas.GetSprite(mSpriteName) : null;
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    public Texture mainTexture { get => mTexture; set => mTexture = value; }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Outline8 }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] Vector2 mEffectDistance = Vector2.one;

    public string text { get => mText; set => mText = value ?? ""; }
    public int fontSize { get => mFontSize; set => mFontSize = value; }
    public Effect effectStyle { get => mEffectStyle; set => mEffectStyle = value; }
    public Color effectColor { get => mEffectColor; set => mEffectColor = value; }
    public Vector2 effectDistance { get => mEffectDistance; set => mEffectDistance = value; }
}
