// Stand-in for NGUI's tweens (UITweener and TweenAlpha, TweenColor, TweenScale, TweenPosition,
// TweenRotation, TweenWidth) and UISpriteAnimation. They run in Update on the player loop's clock
// (unscaled time unless ignoreTimeScale is false, as NGUI's default), as NGUI's do: an enabled
// tween waits `delay` from its first update, then moves its value from `from` to `to` over
// `duration` (linear); Once ends at `to` and disables itself, Loop starts again, PingPong turns
// back. ResetToBeginning puts the value back at the start; PlayForward (or enabled = true) plays.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public bool ignoreTimeScale = true;

    bool mStarted;
    float mStartTime, mDuration, mAmountPerDelta = 1000f, mFactor;

    // The change of the factor per second, its sign the direction.
    float amountPerDelta
    {
        get
        {
            if (duration == 0f) return 1000f;
            if (mDuration != duration) { mDuration = duration; mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta); }
            return mAmountPerDelta;
        }
    }

    // The value at this point of the tween, from 0 (from) to 1 (to).
    protected abstract void OnUpdate(float factor);

    void Start() => DoUpdate();
    void Update() => DoUpdate();
    void OnDisable() => mStarted = false;

    void DoUpdate()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!mStarted) { delta = 0f; mStarted = true; mStartTime = time + delay; }
        if (time < mStartTime) return;
        mFactor += duration == 0f ? 1f : amountPerDelta * delta;
        if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor);
            enabled = false;
        }
        else OnUpdate(Mathf.Clamp01(mFactor));
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        OnUpdate(mFactor);
    }

    public void PlayForward()
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!enabled) { enabled = true; mStarted = false; }
        Update();
    }
}

// The alpha of the object's widget or panel (else its SpriteRenderer, else a widget below it).
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    bool mCached;
    UIRect mRect;
    SpriteRenderer mSr;
    float mValue = 1f;

    void Cache()
    {
        mCached = true;
        mRect = GetComponent<UIRect>();
        if (mRect == null) mSr = GetComponent<SpriteRenderer>();
        if (mRect == null && mSr == null) mRect = GetComponentInChildren<UIRect>();
    }

    public float value
    {
        get { if (!mCached) Cache(); return mRect != null ? mRect.alpha : mSr != null ? mSr.color.a : mValue; }
        set
        {
            if (!mCached) Cache();
            if (mRect != null) mRect.alpha = value;
            else if (mSr != null) { var c = mSr.color; c.a = value; mSr.color = c; }
            else mValue = value;
        }
    }

    protected override void OnUpdate(float f) => value = Mathf.Lerp(from, to, f);
}

// The colour of the object's widget (else its SpriteRenderer, else a widget below it).
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    bool mCached;
    UIWidget mWidget;
    SpriteRenderer mSr;
    Color mValue = Color.white;

    void Cache()
    {
        mCached = true;
        mWidget = GetComponent<UIWidget>();
        if (mWidget == null) mSr = GetComponent<SpriteRenderer>();
        if (mWidget == null && mSr == null) mWidget = GetComponentInChildren<UIWidget>();
    }

    public Color value
    {
        get { if (!mCached) Cache(); return mWidget != null ? mWidget.color : mSr != null ? mSr.color : mValue; }
        set
        {
            if (!mCached) Cache();
            if (mWidget != null) mWidget.color = value;
            else if (mSr != null) mSr.color = value;
            else mValue = value;
        }
    }

    protected override void OnUpdate(float f) => value = Color.Lerp(from, to, f);
}

// The object's local scale.
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public Vector3 value { get => transform.localScale; set => transform.localScale = value; }
    protected override void OnUpdate(float f) => value = from * (1f - f) + to * f;
}

// The object's local position.
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }
    protected override void OnUpdate(float f) => value = from * (1f - f) + to * f;
}

// The object's local rotation, from and to as Euler angles (a turn of 360 degrees turns once).
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public Quaternion value { get => transform.localRotation; set => transform.localRotation = value; }
    protected override void OnUpdate(float f) =>
        value = Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, f), Mathf.Lerp(from.y, to.y, f), Mathf.Lerp(from.z, to.z, f)));
}

// The width of the object's widget.
public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;
    UIWidget mWidget;
    UIWidget widget => mWidget != null ? mWidget : (mWidget = GetComponent<UIWidget>());
    public int value { get => widget != null ? widget.width : 0; set { if (widget != null) widget.width = value; } }
    protected override void OnUpdate(float f) => value = Mathf.RoundToInt(from * (1f - f) + to * f);
}

// Plays the sprites of the UISprite's atlas whose names start with namePrefix (in name order),
// framesPerSecond of them a second on the unscaled clock; without `loop` it stops on the last.
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    UISprite mSprite;
    readonly List<string> mSpriteNames = new List<string>();
    int mIndex;
    float mDelta;
    bool mActive = true;

    void Start() => RebuildSpriteList();

    void Update()
    {
        if (!mActive || mSpriteNames.Count < 2 || framesPerSecond <= 0) return;
        mDelta += Mathf.Min(1f, Time.unscaledDeltaTime);
        float rate = 1f / framesPerSecond;
        while (rate < mDelta)
        {
            mDelta -= rate;
            if (++mIndex >= mSpriteNames.Count) { mIndex = 0; mActive = loop; }
            if (mActive) mSprite.spriteName = mSpriteNames[mIndex];
        }
    }

    void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (mSprite != null && mSprite.atlas != null)
            foreach (var s in mSprite.atlas.spriteList)
                if (string.IsNullOrEmpty(namePrefix) || s.name.StartsWith(namePrefix)) mSpriteNames.Add(s.name);
        mSpriteNames.Sort(string.CompareOrdinal);
    }

    // Back to the first frame, playing.
    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
    }
}
