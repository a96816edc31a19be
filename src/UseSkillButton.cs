using UnityEngine;

/// <summary>
/// One gem-priced spell button of the stage screen; UseSkillManager sets its price, cooldown and
/// look, and a tap casts its spell.
/// </summary>
public class UseSkillButton : MonoBehaviour
{
    public UserSkillType skillButtonType;

    public UISlider sliderCoolTime;

    public UISprite cashSprite;
    public UISprite lockSprite;
    public UISprite spriteSkillImg;
    public UISprite spriteBg;

    public UILabel labelUseSP;

    /// <summary>
    /// The glow that says the spell can be cast.
    /// </summary>
    public GameObject useSkillEffObj;

    private TweenAlpha[] _effTweenAlphaArray;
    private TweenScale[] _effTweenScaleArray;

    /// <summary>
    /// Shows the ready glow and plays its tweens from the start.
    /// </summary>
    public void ResetUseSkillEff()
    {
        useSkillEffObj.SetActive(true);

        // Looked up once, while the glow is active, so the tweens are found.
        if (_effTweenAlphaArray == null)
        {
            _effTweenAlphaArray = useSkillEffObj.GetComponentsInChildren<TweenAlpha>();
            _effTweenScaleArray = useSkillEffObj.GetComponentsInChildren<TweenScale>();
        }

        for (int i = 0; i < _effTweenAlphaArray.Length; i++)
        {
            _effTweenAlphaArray[i].ResetToBeginning();
            _effTweenAlphaArray[i].enabled = true;
        }

        for (int i = 0; i < _effTweenScaleArray.Length; i++)
        {
            _effTweenScaleArray[i].ResetToBeginning();
            _effTweenScaleArray[i].enabled = true;
        }
    }

    public void OffUseSkillEff()
    {
        useSkillEffObj.SetActive(false);
    }

    public void OnUseSkillButtonClick()
    {
        UseSkillManager.instance.UseSkill(skillButtonType);
    }
}
