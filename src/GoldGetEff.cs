/*
 * Shows a text label that rises and then returns itself to the "UI" pool. SetText fills the label,
 * puts it in front at depth 110 and starts the tween. When the tween completes, the label is
 * hidden and the transform is despawned. OnEnable puts the label back at the origin for its next
 * spawn.
 */
using UnityEngine;

public class GoldGetEff : MonoBehaviour {
    public float moveYOffset;
    public float duration = 1.0F;

    private UILabel _titleLabel;
    private Transform _tr;

    private void OnEnable()
    {
        CachingVar();
        // Each respawn starts at local zero, so moveYOffset is the local Y the label ends at and
        // also its distance travelled.
        this._tr.localPosition = Vector3.zero;
    }

    private void CachingVar()
    {
        if (this._titleLabel == null)
        {
            this._titleLabel = this.gameObject.GetComponent<UILabel>();
        }

        if (this._tr == null)
        {
            this._tr = this.gameObject.GetComponent<Transform>();
        }
    }

    public void SetText(string str)
    {
        CachingVar();

        this._titleLabel.text = str;
        this._titleLabel.depth = 110;
        this._titleLabel.enabled = true;

        StartTween();
    }

    private void LeanTweenMoveComplete()
    {
        this._titleLabel.enabled = false;

        PathologicalGames.PoolManager.Pools["UI"].Despawn(this._tr, Pool_UI.instance.transform);
    }
    
    public void StartTween()
    {
        try
        {
            LeanTween.moveLocalY(this.gameObject, moveYOffset, duration)
                .setEase(LeanTweenType.easeInQuad)
                .setOnComplete(LeanTweenMoveComplete);
        }
        catch
        {
            return;
        }
    }
}
