/*
 * Colors and layers a tk2d health bar for a unit or an enemy, then shows, updates or hides it by
 * switching bgBar's GameObject on or off.
 */
using UnityEngine;

public class HPBar : MonoBehaviour
{
    public tk2dUIProgressBar progressBar;
    public tk2dSlicedSprite bgBar;

    /// <summary>
    /// The fill sorts one above the background (orderLayer 10 gives 12 and 11) and starts full at
    /// 1. isShowOnStart decides whether the bar is visible before its first update.
    /// </summary>
    public void Init(bool isUnit, bool isShowOnStart, int orderLayer)
    {
        if(isUnit)
        {
            this.progressBar.slicedSpriteBar.color = MySprites.HexToColor(MySprites.color_hpbar_unit);
        }
        else
        {
            this.progressBar.slicedSpriteBar.color = MySprites.HexToColor(MySprites.color_hpbar_enemy);
        }

        this.progressBar.Value = 1f;

        this.progressBar.slicedSpriteBar.SortingOrder = orderLayer + 2;
        this.bgBar.SortingOrder = orderLayer + 1;
        this.bgBar.color = MySprites.HexToColor(MySprites.color_hpbar_bg);

        if(isShowOnStart)
        {
            this.bgBar.gameObject.SetActive(true);
        }
        else
        {
            this.bgBar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Any value update makes the bar visible again, even after Hide.
    /// </summary>
    public void UpdateValue(float value)
    {
        this.bgBar.gameObject.SetActive(true);
        this.progressBar.Value = value;
    }

    public void Hide()
    {
        this.bgBar.gameObject.SetActive(false);
    }
}
