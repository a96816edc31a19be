/*
 * Runs the camp attack button and its cooldown gauge. A click is ignored while cooling, after the
 * battle ends or while the puzzle loads. Otherwise it plays the shot effect, orders the first
 * friendly unit flagged IsCamp to attack, and restarts the gauge. Update then fills coolTimeSlider
 * and drains coverCoolTimeSlider each frame, scaled by the puzzle speed. When the gauge is full it
 * hides the gauge, shows the shot label, restarts the ready tweens and plays the charge sound.
 * _isCoolTime is the state the button, Update and Init share.
 */
using MEC;
using UnityEngine;

public class CampAtkManager : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to run Awake; later instances leave it unchanged.
    /// </summary>
    public static CampAtkManager instance;

    /// <summary>
    /// True while the gauge is filling; Update advances the gauge only then, and button clicks are
    /// refused.
    /// </summary>
    private bool _isCoolTime = false;
    public UISlider coolTimeSlider;
    public UISlider coverCoolTimeSlider;
    public UILabel shotLabel;
    public bool IsCoolTime
    {
        get
        {
            return _isCoolTime;
        }

        set
        {
            _isCoolTime = value;
        }
    }
    /// <summary>
    /// Gauge fill per second at puzzle speed 1. Init and each shot replace it with a value from the
    /// tables; until then 0.33 fills the gauge in about 3 s.
    /// </summary>
    private float _campAtkCoolTimeSpeed = 0.33f;


    public UISprite missaileSprite;
    public UISprite effGlowSprite;

    public GameObject shotEffPivot;
    private TweenAlpha[] _shotEffTweenAlphaArray;
    private TweenScale[] _shotEffTweenScaleArray;
    public UISpriteAnimation shotSpriteAnimation;

    void Awake()
    {
        if (instance == null) 
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update () {
        if (Time.timeScale == 0)
        {
            return;
        }

        // The bool cast uses Unity's object test, so a destroyed BattleManager also stops the
        // update.
        if (!(bool)BattleManager.instance)
        {
            return;
        }

        // A finished battle clears the cooldown on every frame; only Init or a click starts it
        // again.
        if (BattleManager.instance.IsBattleDone)
        {
            IsCoolTime = false;
            return;
        }

        if (PuzzleManager.instance.IsLoading == true)
        {
            return;
        }

        if (_isCoolTime)
        {
            // The last step can overshoot past 1, so the value is clamped before the gauge is
            // hidden.
            if (coolTimeSlider.value >= 1.0f)
            {
                coolTimeSlider.value = 1.0f;
                coolTimeSlider.gameObject.SetActive(false);
                shotLabel.enabled = true;

                _isCoolTime = false;
                ResetDerivationEff();

                SoundManager.instance.PlayUISFX(UISoundType.sfx_missile_charge);
            }
            else
            {
                // For example, speed 0.4, deltaTime 0.02 and puzzle speed 2 add 0.016 per frame,
                // so the gauge fills in 1.25 s. The cover slider falls by the same step from 1.
                coolTimeSlider.value += _campAtkCoolTimeSpeed * Time.deltaTime * PuzzleManager.instance.Speed;
                coverCoolTimeSlider.value -= _campAtkCoolTimeSpeed * Time.deltaTime * PuzzleManager.instance.Speed;
            }
        }
	}

    /// <summary>
    /// Ends with the gauge shown at 0, the cover at 1, the label hidden, the ready tweens off and
    /// the cooldown running, so a battle starts with the attack charging.
    /// </summary>
    public void Init()
    {
        _isCoolTime = false;
        coolTimeSlider.value = 0.0f;
        coverCoolTimeSlider.value = 0.0f;

        coolTimeSlider.gameObject.SetActive(false);
        shotLabel.enabled = true;

        OffDerivationEffect();

        coolTimeSlider.gameObject.SetActive(true);
        shotLabel.enabled = false;
        coolTimeSlider.value = 0.0f;
        coverCoolTimeSlider.value = 1.0f;

        // The cooldown in seconds, with the lab buff subtracted, is turned into whole
        // milliseconds. For example, a cooldown of 3 with a buff of 0.5 gives 2500 ms, and a speed
        // of 1000/2500 = 0.4 per second, so the gauge fills in 2.5 s. A result of 0 ms makes the speed
        // infinite, and a negative result makes it negative.
        int initAtkSpeed = (int)((CommonTable.instance.InitCampAtkCoolTime - LabBuffTable.instance.CampBuffValue("camp_cooltime", BuffType.CampCoolTime)) * 1000d);
        _campAtkCoolTimeSpeed = 1000 / (float)initAtkSpeed;

        _isCoolTime = true;
    }

    /// <summary>
    /// Shows an empty gauge but leaves _isCoolTime as it is, so the gauge does not move until
    /// IsCoolTime is set to true.
    /// </summary>
    public void ReadyCampAtk()
    {
        OffDerivationEffect();

        coolTimeSlider.gameObject.SetActive(true);
        shotLabel.enabled = false;
        coolTimeSlider.value = 0.0f;
        coverCoolTimeSlider.value = 1.0f;
    }

    public void OnCampAtkButtonClick()
    {
        if (BattleManager.instance.IsBattleDone)
        {
            return;
        }

        if (PuzzleManager.instance.IsLoading == true)
        {
            return;
        }

        if (_isCoolTime == true)
        {
            return;
        }

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        ShowShotEff();

        OffDerivationEffect();

        coolTimeSlider.gameObject.SetActive(true);
        shotLabel.enabled = false;
        coolTimeSlider.value = 0.0f;
        coverCoolTimeSlider.value = 1.0f;

        // The speed is computed again on every shot, so a changed buff value takes effect at the
        // next shot.
        int initAtkSpeed = (int)((CommonTable.instance.InitCampAtkCoolTime - LabBuffTable.instance.CampBuffValue("camp_cooltime", BuffType.CampCoolTime)) * 1000d);
        _campAtkCoolTimeSpeed = 1000 / (float)initAtkSpeed;

        _isCoolTime = true;

        // Only the first unit flagged IsCamp attacks. If none exists, the cooldown still starts.
        for (int i = 0; i < BattleManager.instance.GetUnitFriend().Count; i++)
        {
            if (BattleManager.instance.GetUnitFriend()[i].IsCamp)
            {
                BattleManager.instance.GetUnitFriend()[i].SetAtk();
                break;
            }
        }
    }

    /// <summary>
    /// Restarts each ready tween from its beginning, so the cue plays in full every time the gauge
    /// fills.
    /// </summary>
    public void ResetDerivationEff()
    {
        missaileSprite.GetComponent<TweenColor>().ResetToBeginning();
        missaileSprite.GetComponent<TweenColor>().enabled = true;

        effGlowSprite.gameObject.SetActive(true);
        effGlowSprite.GetComponent<TweenColor>().ResetToBeginning();
        effGlowSprite.GetComponent<TweenColor>().enabled = true;

        shotLabel.GetComponent<TweenColor>().ResetToBeginning();
        shotLabel.GetComponent<TweenColor>().enabled = true;
        shotLabel.GetComponent<TweenScale>().ResetToBeginning();
        shotLabel.GetComponent<TweenScale>().enabled = true;
    }

    public void OffDerivationEffect()
    {
        missaileSprite.GetComponent<TweenColor>().enabled = false;
        // Alpha is reset to 1 because the stopped color tween can leave the sprite partly faded.
        missaileSprite.alpha = 1.0f;

        effGlowSprite.gameObject.SetActive(false);
        effGlowSprite.GetComponent<TweenColor>().enabled = false;

        shotLabel.GetComponent<TweenColor>().enabled = false;
        shotLabel.GetComponent<TweenScale>().enabled = false;
    }

    public void InitShotEff()
    {
        // Children are gathered only once, and the check looks only at the alpha array.
        if (_shotEffTweenAlphaArray != null && _shotEffTweenAlphaArray.Length > 0)
        {
            return;
        }

        _shotEffTweenAlphaArray = shotEffPivot.GetComponentsInChildren<TweenAlpha>();
        _shotEffTweenScaleArray = shotEffPivot.GetComponentsInChildren<TweenScale>();
    }

    public void ShowShotEff()
    {
        // The pivot is activated before the lookup because GetComponentsInChildren skips inactive
        // objects by default.
        shotEffPivot.SetActive(true);
        InitShotEff();

        shotSpriteAnimation.ResetToBeginning();
        shotSpriteAnimation.enabled = true;

        for (int i = 0; i < _shotEffTweenAlphaArray.Length; i++)
        {
            _shotEffTweenAlphaArray[i].ResetToBeginning();
            _shotEffTweenAlphaArray[i].enabled = true;
        }

        for (int i = 0; i < _shotEffTweenScaleArray.Length; i++)
        {
            _shotEffTweenScaleArray[i].ResetToBeginning();
            _shotEffTweenScaleArray[i].enabled = true;
        }
    }
}
