// Stand-in for LeanTween: tweens of a GameObject's position, local position, scale or a plain
// value, on the player loop's clock (Time.deltaTime, so time scale is respected), stepped once
// per frame from EngineLoop.afterFrame. A tween takes its start value when its delay has passed,
// ends on its target and then calls its completion callback. A tween whose object is destroyed is
// dropped without a callback, as is a cancelled one.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutQuad, easeInQuad, easeInCubic, easeInOutQuart, easeInOutBounce, pingPong }

public class LTDescr
{
    internal enum Kind { Move, MoveLocal, MoveLocalX, MoveLocalY, Scale, Value }

    internal Kind kind;
    internal GameObject target;
    internal Vector3 from, to;
    internal float fromValue, toValue;
    internal Action<float> onUpdate;
    internal float time, delay, passed;
    internal bool started;
    LeanTweenType ease = LeanTweenType.linear;
    Action onComplete;
    Action<object> onCompleteObject;
    object onCompleteParam;

    public int id { get; internal set; }

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObject = onComplete; return this; }
    public LTDescr setOnCompleteParam(object onCompleteParam) { this.onCompleteParam = onCompleteParam; return this; }

    // Advances by dt; true when the tween has ended.
    internal bool Update(float dt)
    {
        if (!started)
        {
            delay -= dt;
            if (delay > 1e-5f) return false;
            dt = Mathf.Max(0f, -delay);
            started = true;
            Begin();
        }
        passed += dt;
        float ratio = time <= 0f || passed >= time - 1e-5f ? 1f : passed / time;
        Apply(Ease(ease, ratio));
        return ratio >= 1f;
    }

    void Begin()
    {
        var tr = target.transform;
        switch (kind)
        {
            case Kind.Move: from = tr.position; break;
            case Kind.MoveLocal: from = tr.localPosition; break;
            case Kind.MoveLocalX: fromValue = tr.localPosition.x; break;
            case Kind.MoveLocalY: fromValue = tr.localPosition.y; break;
            case Kind.Scale: from = tr.localScale; break;
        }
    }

    void Apply(float t)
    {
        var tr = target.transform;
        float v = fromValue + (toValue - fromValue) * t;
        var p = from + (to - from) * t;
        switch (kind)
        {
            case Kind.Move: tr.position = p; break;
            case Kind.MoveLocal: tr.localPosition = p; break;
            case Kind.MoveLocalX: { var lp = tr.localPosition; lp.x = v; tr.localPosition = lp; break; }
            case Kind.MoveLocalY: { var lp = tr.localPosition; lp.y = v; tr.localPosition = lp; break; }
            case Kind.Scale: tr.localScale = p; break;
            case Kind.Value: onUpdate?.Invoke(v); break;
        }
    }

    internal void Complete()
    {
        onComplete?.Invoke();
        onCompleteObject?.Invoke(onCompleteParam);
    }

    // Any type without a curve of its own eases linearly, as LeanTween's setEase does.
    static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (1f - t) * (1f - t) * (1f - t) * (1f - t);
            case LeanTweenType.easeInOutBounce: return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) * 0.5f : (1f + BounceOut(2f * t - 1f)) * 0.5f;
            default: return t;
        }
    }

    static float BounceOut(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}

// A sequence: each appended tween starts when the ones appended before it have ended.
public class LTSeq
{
    float totalDelay;

    /// <summary>
    /// Only tweens can be appended here, whereas LeanTween's own LTSeq also has append overloads
    /// for plain delays and callbacks.
    /// </summary>
    public LTSeq append(LTDescr tween)
    {
        tween.delay = totalDelay;
        totalDelay += tween.time;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int nextId = 1;
    static bool hooked;

    static LeanTween() { EngineLoop.ResetHooks += () => { tweens.Clear(); hooked = false; }; }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) => Add(gameObject, LTDescr.Kind.Move, to, 0f, time);
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) => Add(gameObject, LTDescr.Kind.MoveLocal, to, 0f, time);
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) => Add(gameObject, LTDescr.Kind.MoveLocalX, default, to, time);
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) => Add(gameObject, LTDescr.Kind.MoveLocalY, default, to, time);
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => Add(gameObject, LTDescr.Kind.Scale, to, 0f, time);
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        var d = Add(gameObject, LTDescr.Kind.Value, default, to, time);
        d.fromValue = from;
        d.onUpdate = callOnUpdate;
        return d;
    }

    public static LTSeq sequence(bool initSequence = true) => new LTSeq();

    public static void cancel(int uniqueId) => tweens.RemoveAll(t => t.id == uniqueId);
    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => t.target == gameObject);

    static LTDescr Add(GameObject gameObject, LTDescr.Kind kind, Vector3 to, float toValue, float time)
    {
        if (!hooked) { hooked = true; EngineLoop.afterFrame += Update; }
        var d = new LTDescr { id = nextId++, kind = kind, target = gameObject, to = to, toValue = toValue, time = time };
        tweens.Add(d);
        return d;
    }

    static void Update()
    {
        float dt = Time.deltaTime;
        foreach (var t in tweens.ToArray())
        {
            if (!tweens.Contains(t)) continue;
            if (!t.target) { tweens.Remove(t); continue; }
            bool ended;
            try { ended = t.Update(dt); }
            catch (Exception e) { Debug.LogException(e); tweens.Remove(t); continue; }
            if (!ended) continue;
            tweens.Remove(t);
            try { t.Complete(); } catch (Exception e) { Debug.LogException(e); }
        }
    }
}
