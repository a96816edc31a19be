/*
 * Shows the battle's user-skill buttons and drives their cooldown sliders. UpdateUserSkill stops
 * any running slider loop and starts _StartInit. _StartInit waits frame by frame until GameMaster,
 * GameData and BattleManager all report ready. It then hides every button and activates one button
 * for each non-None entry in the user's current skill list, in list order. If at least one button
 * was shown, a SlowUpdate coroutine passes each frame's delta time to every shown button's
 * UpdateSlider until it is killed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MEC;
using UnityEngine;

public class UserSkillCoolTimeInfo
{
    public UserSkillType skillType;
    public bool isRunSkill;
    public bool isRunSkillOnce;
    public float newDuration;
    public float limitTime;
    public bool isVisible = true;
}

public class BattleUserSkill : MonoBehaviour
{
    #region Static
    /// <summary>
    /// Only the first instance to run Awake is stored here, and later instances leave it unchanged.
    /// </summary>
    public static BattleUserSkill instance; 
    #endregion    

    #region Void
    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }
    
	// Use this for initialization
	void Start () 
	{
        userSkillCoolTimeInfoList.Clear();
	}

    #endregion

    #region Variable
    private GameMaster _gm = null;
    private StringBuilder _sb = null;
    private BattleManager _bm = null;
    public UserSkillButton[] userSkillButtonArray = null;
    public List<UserSkillCoolTimeInfo> userSkillCoolTimeInfoList = new List<UserSkillCoolTimeInfo>();
    /// <summary>
    /// Holds the buttons activated by _StartInit, in skill-list order, and is the list the slider
    /// loop iterates.
    /// </summary>
    List<UserSkillButton> _userSkillButtonList = new List<UserSkillButton>();
    public Transform userSkillEffPivotTr = null;
    // MEC
    private CoroutineHandle _startUpdateUserSkillCoroutine = new CoroutineHandle();

    #endregion


    #region IEnumerator

    private IEnumerator<float> _StartInit()
    {
        // 게임 준비 완료 까지 대기
        while (GameMaster.instance == null || GameMaster.instance.isReady == false)
        {
            yield return Timing.WaitForOneFrame;
        }
        _gm = GameMaster.instance;

        while (GameData.instance == null || GameData.instance.isReady == false)
        {
            yield return Timing.WaitForOneFrame;
        }

        while (BattleManager.instance == null || BattleManager.instance.isReady == false)
        {
            yield return Timing.WaitForOneFrame;
        }
        _bm = BattleManager.instance;

        // 스트링 빌더 초기화. null인 경우 포함.
        if (_sb == null)
        {
            _sb = new StringBuilder();
        }
        _sb.Length = 0;

        _userSkillButtonList.Clear();

        for (int i = 0; i < userSkillButtonArray.Length; i++)
        {
            userSkillButtonArray[i].gameObject.SetActive(false);
        }

        int index = 0;
        for (int i = 0; i < _gm.gameData.userInfo.CurrentUserSkills.Count; i++)
        {
            // Enum.Parse throws if a stored name is not a UserSkillType member, which ends the
            // coroutine partway.
            UserSkillType findType = (UserSkillType)Enum.Parse(typeof(UserSkillType), _gm.gameData.userInfo.CurrentUserSkills[i]);
            
            // None entries do not use up a button, so skills [A, None, B] fill buttons 0 and 1.
            if(findType.Equals(UserSkillType.None) == true)
            {
                continue;
            }
            
            userSkillButtonArray[index].gameObject.SetActive(true);
            userSkillButtonArray[index].Init(UserSkillButtonType.Battle, findType);
            _userSkillButtonList.Add(userSkillButtonArray[index]);
            index++;
        }
        
        // The loop is started only when some button is shown and no loop handle is still running.
        if(_userSkillButtonList.Count > 0 && _startUpdateUserSkillCoroutine.IsRunning == false)
        {
            _startUpdateUserSkillCoroutine = Timing.RunCoroutine(_StartUpdateUserSkill(), Segment.SlowUpdate);
        }
    }


    private IEnumerator<float> _StartUpdateUserSkill()
    {
        float deltaTime = 0f;
        
        while(true)
        {
            // The delta time is read again on each pass, so every button gets the same elapsed
            // time for that SlowUpdate frame.
            deltaTime = Timing.DeltaTime;
            
            for(int i = 0; i < _userSkillButtonList.Count; i++)
            {
                _userSkillButtonList[i].UpdateSlider(deltaTime);
            }
            yield return Timing.WaitForOneFrame;
        }
    }
    #endregion

    #region Method
    

    // public
    public void UpdateUserSkill()
    {
        // The old loop is killed first because _StartInit clears and refills _userSkillButtonList,
        // which that loop iterates.
        if(_startUpdateUserSkillCoroutine.IsRunning == true)
        {
            Timing.KillCoroutines(_startUpdateUserSkillCoroutine);
        }
        Timing.RunCoroutine(_StartInit());
    }

    #endregion


}
