// Stand-in for NGUI's input side: UICamera (the touch being handled), UIEventListener (delegates
// for the OnPress/OnDrag messages), UIButton (its normal sprite) and UISlider (its value).
// NGUI hands a touch to the object under it as messages sent by name (OnPress(bool),
// OnDrag(Vector2), OnClick()); here the host and the tests send those messages themselves
// (GameObject.SendMessage), setting UICamera.currentTouchID and the pointer first when a
// handler reads them.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // The id of the touch whose event is being delivered: a finger id from 0, -1 for the mouse;
    // -100 when none.
    public static int currentTouchID = -100;

    // The touch whose event is being delivered: here always the pointer the host or a test placed.
    public class MouseOrTouch { public Vector2 pos; }
    public static MouseOrTouch currentTouch => new MouseOrTouch { pos = Input.mousePosition };

    static UICamera() { EngineLoop.ResetHooks += () => currentTouchID = -100; }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);
    void OnDrag(Vector2 delta) => onDrag?.Invoke(gameObject, delta);

    // The object's listener, added when it has none.
    public static UIEventListener Get(GameObject go)
    {
        var listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public class UIButton : MonoBehaviour
{
    [SerializeField] string mNormalSprite = "";

    // The sprite shown in the normal state: setting it shows it on the button's UISprite.
    public string normalSprite
    {
        get => mNormalSprite;
        set
        {
            mNormalSprite = value;
            var sprite = GetComponent<UISprite>();
            if (sprite != null && !string.IsNullOrEmpty(value)) sprite.spriteName = value;
        }
    }
}

public class UISlider : MonoBehaviour
{
    [SerializeField] float mValue = 1f;
    // From 0 to 1, clamped as in NGUI.
    public float value { get => mValue; set => mValue = Mathf.Clamp01(value); }
}
