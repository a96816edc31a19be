using UnityEngine;

/// <summary>
/// The boss's HP gauge over the battle while the stage's boss lives. DestroyMe hides the gauge; the
/// object itself stays, for the next boss.
/// </summary>
public class StageBossAppear : MonoBehaviour
{
    public static StageBossAppear instance;

    public GameObject bossInfoObj;
    public UISlider hpSlider;
    public UILabel hpLabel;
    public UILabel nameLabel;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void ShowStageBossAppear(CharInfo charInfo)
    {
        bossInfoObj.SetActive(true);
        nameLabel.text = Language.Get(charInfo.CharId, "CharName");
        hpSlider.value = 1f;
        hpLabel.text = string.Empty;
    }

    public void UpdateHp(double currHp, double maxHp)
    {
        if (currHp < 0d)
        {
            currHp = 0d;
        }

        hpSlider.value = maxHp > 0d ? (float)(currHp / maxHp) : 0f;
        hpLabel.text = NumUtils.NumToString(currHp);
    }

    public void DestroyMe()
    {
        bossInfoObj.SetActive(false);
    }
}
