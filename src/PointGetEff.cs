/*
 * Shows a floating "+value" label for gained puzzle points. SetText formats the text, picks a
 * colour by point type and starts a LeanTween move of the local y to moveYOffset over duration
 * seconds. When the tween completes, the label is hidden and despawned back to the "UI" pool.
 * OnEnable resets the position to zero, so a pooled instance starts each use from its spawn point.
 */
using UnityEngine;
using PathologicalGames;
using System.Text;

public class PointGetEff : MonoBehaviour
{
    public float                moveYOffset     = 0.0f;

    public float                duration        = 0.6f;

    private StringBuilder       _sb             = new StringBuilder();
    private UILabel             _titleLabel     = null;
    private Transform           _tr             = null;

    private void OnEnable()
    {
        CachingVar();
        _tr.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Lazily caches the components; both OnEnable and SetText call it, so SetText works even if it
    /// runs before OnEnable.
    /// </summary>
    private void CachingVar()
    {
        if (_titleLabel == null)
        {
            _titleLabel = gameObject.GetComponent<UILabel>();
        }

        if (_tr == null)
        {
            _tr = gameObject.GetComponent<Transform>();
        }
    }

    public void SetText(PuzzlePointType type, int value)
    {
        CachingVar();

        _titleLabel.text        = _sb.AppendFormat("+{0}", value).ToString();
        // Clears the shared builder so the next call formats from empty.
        _sb.Length              = 0;

        _titleLabel.depth = 110;
        _titleLabel.enabled     = true;

        // Types without a branch, such as Atk, keep whatever colour the pooled label last had.
        if (type == PuzzlePointType.MP)
        {
            _titleLabel.color = MySprites.HexToColor(MySprites.color_block_mp);
        }
        else if (type == PuzzlePointType.AP)
        {
            _titleLabel.color = MySprites.HexToColor(MySprites.color_block_ap);
        }
        else if (type == PuzzlePointType.SP)
        {
            _titleLabel.color = MySprites.HexToColor(MySprites.color_block_sp);
        }
        else if (type == PuzzlePointType.Gold)
        {
            _titleLabel.color = MySprites.HexToColor(MySprites.color_block_gold);
        }

        StartTween();
    }

    

    /// <summary>
    /// Completion callback for the tween started in StartTween.
    /// </summary>
    private void LeanTweenMoveComplete()
    {
        _titleLabel.enabled         = false;

        PoolManager.Pools["UI"].Despawn(_tr, Pool_UI.instance.transform);
    }

    public void StartTween()
    {
        try
        {
            // easeInQuad starts slowly and speeds up toward the target y.
            LeanTween.moveLocalY(gameObject, moveYOffset, duration).setEase(LeanTweenType.easeInQuad).setOnComplete(LeanTweenMoveComplete);
        }
        catch
        {

        }

    }

}
