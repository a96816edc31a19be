/*
 * Manages a puzzle panel that can be in an appear state or a hide state. Awake sets the static
 * instance. Start records the current local position as the appear position and derives a hide
 * position 700 units further along x. ArrowDirection points ArrowObj according to AppearState.
 */
using UnityEngine;
using MEC;

public class PuzzleContents : MonoBehaviour
{

    public static PuzzleContents instance;
    
    public Transform ArrowObj;

    public Camera TestCam;

    public enum AppearStateEnum
    { 
        HIDE,
        APPEAR
    }

    public AppearStateEnum AppearState = AppearStateEnum.APPEAR;

    private Vector3 _appearPosition = new Vector3();
    private Vector3 _hidePosition = new Vector3();
    private float _hideSpeed = 0.5f;
    private float _hideDistance = 700;

    void Awake()
    {
        // The first instance to wake keeps the static slot, and later instances do not overwrite
        // it.
        if (instance == null) instance = this;
    }

    void Start()
    {

        _appearPosition = gameObject.transform.localPosition;
        _hidePosition = _appearPosition;
        // For example, an appear x of -200 gives a hide x of 500.
        _hidePosition.x += _hideDistance;
    }

    public void PuzzleContentsAppearAndHide()
    {
    }

    public void HidePuzzleContents()
    {
    }

    public void AppearPuzzleContents()
    {
    }

    public void ArrowDirection()
    {
        if(AppearState == AppearStateEnum.HIDE)
        {
            // A 180-degree turn about y mirrors the arrow horizontally when hidden, and the zero
            // rotation restores it.
            Quaternion newQuat = new Quaternion();
            newQuat.eulerAngles = new Vector3(0, 180, 0);
            ArrowObj.localRotation = newQuat;
        }
        else
        {
            Quaternion newQuat = new Quaternion();
            newQuat.eulerAngles = new Vector3(0, 0, 0);
            ArrowObj.localRotation = newQuat;
        }
    }
}
