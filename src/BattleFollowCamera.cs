using UnityEngine;

/// <summary>
/// Keeps the battle camera on the player's hero furthest ahead (or the player's camp), unless the
/// player is dragging the minimap frame; the minimap frame follows the same target.
/// </summary>
public class BattleFollowCamera : MonoBehaviour
{
    public static BattleFollowCamera instance;

    // The view closes on the target at this rate (per second).
    private const float _followSpeed = 3f;

    private CharBase _targetCharBase;

    public CharBase TargetCharBase
    {
        get { return _targetCharBase; }
        set { _targetCharBase = value; }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void LateUpdate()
    {
        BattleManager bm = BattleManager.instance;
        if (bm == null || !bm.isReady || bm.IsBattleDone || BattleCamera.instance == null)
        {
            return;
        }

        _targetCharBase = bm.GetLeadingUnit();
        if (_targetCharBase == null)
        {
            return;
        }

        if (MiniMapBox.instance != null && MiniMapBox.instance.IsMapBoxMoving)
        {
            return;
        }

        if (PuzzleManager.instance != null && PuzzleManager.instance.IsCameraSlowMotion)
        {
            return;
        }

        BattleCamera battleCamera = BattleCamera.instance;
        float targetX = battleCamera.GetClampedPosX(_targetCharBase._tr.position.x);
        float currX = battleCamera.CameraTr.localPosition.x;
        battleCamera.SetCameraPosX(Mathf.Lerp(currX, targetX, Mathf.Clamp01(Time.deltaTime * _followSpeed)));
    }
}
