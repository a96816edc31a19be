using UnityEngine;

/// <summary>
/// The title scene's stand-in for PopupManager: it only holds the UI camera that message boxes
/// move under outside scMain.
/// </summary>
public class PopupManagerForTitle : MonoBehaviour
{
    public static PopupManagerForTitle instance;

    public Transform uiCameraTr;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
