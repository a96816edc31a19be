// Stand-in for HUDText, the NGUI add-on that floats notices over the UI, in the game's variant:
// Add also takes the notice's type (the game's own enum) and whether it comes with a sound (the
// stand-in plays none). Each notice is written to the log ("Notice: " + text) and shown as a
// UILabel on a child of this object; it stays `stayDuration` seconds, then fades out over the
// add-on's 3 seconds (fully shown for the first one) and is removed, on the unscaled clock of the
// player loop. `notices` is what is showing, oldest first.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    const float FadeEnd = 3f;

    public class Notice
    {
        public string text;
        public Color color;
        public System.Enum type;
        public bool isWithSound;
        public UILabel label;
        internal float movementStart;
    }

    readonly List<Notice> mList = new List<Notice>();
    int mCounter;

    public IReadOnlyList<Notice> notices => mList;

    public void Add(object obj, Color c, float stayDuration, System.Enum type, bool isWithSound)
    {
        string text = obj?.ToString() ?? "";
        Debug.Log("Notice: " + text);
        var go = new GameObject("Notice " + mCounter++);
        go.transform.SetParent(transform, false);
        var label = go.AddComponent<UILabel>();
        label.text = text;
        label.color = c;
        mList.Add(new Notice { text = text, color = c, type = type, isWithSound = isWithSound, label = label, movementStart = Time.unscaledTime + stayDuration });
    }

    void Update()
    {
        float now = Time.unscaledTime;
        for (int i = mList.Count - 1; i >= 0; i--)
        {
            var n = mList[i];
            float t = now - n.movementStart;
            if (t > FadeEnd)
            {
                if (n.label != null) Destroy(n.label.gameObject);
                mList.RemoveAt(i);
            }
            else if (n.label != null) n.label.alpha = n.color.a * Mathf.Clamp01(t <= 1f ? 1f : (FadeEnd - t) / (FadeEnd - 1f));
        }
    }
}
