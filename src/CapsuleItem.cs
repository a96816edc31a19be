/*
 * Shows a capsule icon for its rarity and tweens it to a target object's position. It then returns
 * the icon to the "UI" pool. Only if the player is still on the stage recorded at Init does it
 * play a button sound and pass the capsule type to the puzzle manager. Init stores the type and
 * stage and starts the coroutine, whose tween completion calls DestroyMe.
 */
using MEC;
using PathologicalGames;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CapsuleItem : MonoBehaviour
{
    public UISprite capsuleIcon;
    private CapsuleType_P _saveCapsuleType_p;

    private int _getCapsuleStage;
    private StringBuilder _sb = new StringBuilder();

    /// <summary>
    /// Static, so changing it alters the move time of every capsule.
    /// </summary>
    public static float _duration = 2.0f;

    public void Init(CapsuleType_P capsuleType_p, GameObject obj)
    {
        _saveCapsuleType_p = capsuleType_p;
        // A type outside these four cases keeps whatever sprite the pooled object already had.
        switch (capsuleType_p)
        {
            case CapsuleType_P.Normal:
                capsuleIcon.spriteName = _sb.Append("img_capsule1_01_n").ToString();
                _sb.Length = 0; //Clear
                break;
            case CapsuleType_P.Rare:
                capsuleIcon.spriteName = _sb.Append("img_capsule1_02_n").ToString();
                _sb.Length = 0; //Clear
                break;
            case CapsuleType_P.SRare:
                capsuleIcon.spriteName = _sb.Append("img_capsule1_03_n").ToString();
                _sb.Length = 0; //Clear
                break;
            case CapsuleType_P.URare:
                capsuleIcon.spriteName = _sb.Append("img_capsule1_04_n").ToString();
                _sb.Length = 0; //Clear
                break;
        }

        _getCapsuleStage = GameData.instance.userInfo.CurrStage;
        Timing.RunCoroutine(_StartMove(capsuleType_p, obj));
    }

    private IEnumerator<float> _StartMove(CapsuleType_P capsuleType, GameObject obj)
    {
        yield return Timing.WaitForOneFrame;

        // The target position is read once here, so later movement of obj is not followed.
        LeanTween.move(gameObject, obj.transform.position, _duration)
            .setEase(LeanTweenType.easeInOutQuart)
            .setOnComplete(LeanTweenMoveComplete_P);
        yield return Timing.WaitForOneFrame;
    }

    private void LeanTweenMoveComplete_P(object obj)
    {
        DestroyMe();
    }

    private void DestroyMe()
    {
        // Despawn runs before the stage check, so the item goes back to the pool even when nothing
        // is credited.
        PathologicalGames.PoolManager.Pools["UI"].Despawn(transform, Pool_UI.instance.transform);

        // 이전 스테이지이면, 획득 불가 상자 => 먹은 처리 하지 않음
        if (_getCapsuleStage != GameData.instance.userInfo.CurrStage) return;

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PuzzleManager.instance.AddCapsule(_saveCapsuleType_p);
    }
}
