using System.Collections.Generic;
using UnityEngine;
using MEC;

/// <summary>
/// The battle's camera (on the main camera's object): keeps the view inside the two ends of the
/// stage and plays the slow closing shot on the camp that falls.
/// </summary>
public class BattleCamera : MonoBehaviour
{
    public static BattleCamera instance;

    // The closing shot: the battle runs at this time scale while the camera glides to the fallen
    // camp (real seconds), then goes back to normal.
    private const float _endSlowTimeScale = 0.3f;
    private const float _endMoveTime = 1.0f;
    private const float _endSlowTime = 2.0f;

    private Camera _cam;
    private float _leftX = 0f;
    private float _rightX = 0f;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// The battle is seen sideways on a screen wider than tall.
    /// </summary>
    public bool IsLandscape
    {
        get { return Screen.width > Screen.height; }
    }

    private Camera GetCamera()
    {
        if (_cam == null)
        {
            _cam = GetComponent<Camera>();
            if (_cam == null)
            {
                _cam = Camera.main;
            }
        }
        return _cam;
    }

    /// <summary>
    /// What moves when the view moves: the camera's transform (MiniMapBox moves the same one).
    /// </summary>
    public Transform CameraTr
    {
        get
        {
            Camera cam = GetCamera();
            return cam != null ? cam.transform : transform;
        }
    }

    /// <summary>
    /// Half the width of the world the camera sees.
    /// </summary>
    public float GetHalfViewWidth()
    {
        Camera cam = GetCamera();
        if (cam == null)
        {
            return 0f;
        }
        return cam.orthographicSize * Screen.width / Screen.height;
    }

    /// <summary>
    /// A new stage from leftX to rightX, the view starting at startX.
    /// </summary>
    public void InitBattleCamera(float leftX, float rightX, float startX)
    {
        _leftX = leftX;
        _rightX = rightX;
        SetCameraPosX(GetClampedPosX(startX));
    }

    /// <summary>
    /// xPos kept so that the view doesn't pass either end of the stage (the middle when the stage
    /// is narrower than the view).
    /// </summary>
    public float GetClampedPosX(float xPos)
    {
        float halfViewWidth = GetHalfViewWidth();
        float minX = _leftX + halfViewWidth;
        float maxX = _rightX - halfViewWidth;

        if (minX > maxX)
        {
            return (_leftX + _rightX) * 0.5f;
        }
        return Mathf.Clamp(xPos, minX, maxX);
    }

    public void SetCameraPosX(float xPos)
    {
        Transform camTr = CameraTr;
        Vector3 pos = camTr.localPosition;
        pos.x = xPos;
        camTr.localPosition = pos;
    }

    public IEnumerator<float> _CameraBattleClear()
    {
        return _CameraBattleEnd(BattleManager.instance.EnemyCamp);
    }

    public IEnumerator<float> _CameraBattleFail()
    {
        return _CameraBattleEnd(BattleManager.instance.UserCamp);
    }

    /// <summary>
    /// Slow motion while the camera glides to the camp; at the end time runs normally again and the
    /// puzzle's slow-motion flag is cleared. A stage started meanwhile cuts it short.
    /// </summary>
    private IEnumerator<float> _CameraBattleEnd(CharBase camp)
    {
        Time.timeScale = _endSlowTimeScale;

        float startX = CameraTr.localPosition.x;
        float targetX = camp != null ? GetClampedPosX(camp._tr.position.x) : startX;
        float elapsed = 0f;

        while (elapsed < _endSlowTime)
        {
            yield return Timing.WaitForOneFrame;

            if (!BattleManager.instance.IsBattleDone)
            {
                break;
            }

            elapsed += Time.unscaledDeltaTime;
            SetCameraPosX(Mathf.Lerp(startX, targetX, Mathf.Clamp01(elapsed / _endMoveTime)));
        }

        if (Time.timeScale == _endSlowTimeScale)
        {
            Time.timeScale = 1f;
        }

        if (PuzzleManager.instance != null)
        {
            PuzzleManager.instance.IsCameraSlowMotion = false;
        }
    }
}
