/*
 * Drives one user skill slot in three modes chosen by the button type. Two are selection screens
 * that only show the skill icon, or a plus button for an empty slot; the third is battle, where
 * the slot tracks a cooldown. Init caches the GameMaster, BattleManager and BattleUserSkill
 * singletons and must run before UpdateInfo, UpdateSlider or a click, since those read the cached
 * fields. In battle, UpdateInfo finds or builds the UserSkillCoolTimeInfo for the skill, and a
 * click starts the skill and stores the cooldown end time through PPManager. UpdateSlider then
 * counts the cooldown down from elapsed time until the button is ready again.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System;
using MEC;

public class UserSkillButton : MonoBehaviour
{
	public UIButton userSkillButton;
	public UISprite userSkillButtonSprite;
	public UIButton plusButton;
	public UISlider slider;
	public UISprite overLay;
	public UILabel remainTimeLabel;

	public UISprite ef_circle3;
	public UISprite ef_circle4;

	public UserSkillButtonType _buttonType;
	public UserSkillType _skillType;

	GameMaster _gm;
	StringBuilder _sb;
	BattleManager _bm;
	BattleUserSkill _bus;

	/// <summary>
	/// Cooldown record for battle mode. isRunSkill marks an active cooldown and isRunSkillOnce
	/// marks that the countdown has started; limitTime holds the seconds left and newDuration the
	/// full cooldown.
	/// </summary>
	UserSkillCoolTimeInfo _userSkillCoolTimeInfo;

	int _minutes;
	int _seconds;

	public void Init(UserSkillButtonType buttonType, UserSkillType skillType)
	{
		if (_gm == null)
		{
			_gm = GameMaster.instance;
		}

		if (_sb == null)
		{
			_sb = new StringBuilder();
		}
		// The builder is reset on each Init, while the singletons are fetched only on the first
		// call.
		_sb.Length = 0;

		if (_bm == null)
		{
			_bm = BattleManager.instance;
		}

		if (_bus == null)
		{
			_bus = BattleUserSkill.instance;
		}

		_buttonType = buttonType;
		_skillType = skillType;

		UpdateInfo();
	}

	public void UpdateInfo()
	{
		// Stage battles share one list across rebuilt buttons; any other battle type starts from
		// an empty list, so only the saved end time carries a cooldown over.
		List<UserSkillCoolTimeInfo> userSkillCoolTimeInfoList = new List<UserSkillCoolTimeInfo>();

		if (_bm.BattleType == BattleType.Stage)
		{
			userSkillCoolTimeInfoList = _bus.userSkillCoolTimeInfoList;
		}

		// Both selection rings are hidden on every refresh, so a caller showing a selection must
		// call SetShowSelectedEffInSkillList or SetShowSelectedEffInSkillTop after UpdateInfo.
		ef_circle3.gameObject.SetActive(false);
		ef_circle4.gameObject.SetActive(false);

		if (_buttonType == UserSkillButtonType.UserInfo)
		{
			if (_skillType == UserSkillType.None)
			{
				// An empty slot disables the skill button and shows the plus button instead.
				userSkillButton.enabled = false;
				userSkillButton.normalSprite = MySprites.img_userskill_blank;
				plusButton.enabled = true;
				plusButton.gameObject.SetActive(true);
			}
			else
			{
				userSkillButton.enabled = true;
				userSkillButton.normalSprite = MySprites.GetUserSkillImageName(_skillType, true);
				plusButton.gameObject.SetActive(false);
			}

			userSkillButtonSprite.color = Color.white;
			overLay.gameObject.SetActive(false);
			remainTimeLabel.gameObject.SetActive(false);

			slider.value = 0;
		}
		else if (_buttonType == UserSkillButtonType.ChangeSkillTop)
		{
			if (_skillType == UserSkillType.None)
			{
				userSkillButton.enabled = false;
				userSkillButton.normalSprite = MySprites.img_userskill_blank;
				plusButton.enabled = true;
				plusButton.gameObject.SetActive(true);
			}
			else
			{
				userSkillButton.enabled = true;
				userSkillButton.normalSprite = MySprites.GetUserSkillImageName(_skillType, true);
				plusButton.gameObject.SetActive(false);
			}

			userSkillButtonSprite.color = Color.white;
			overLay.gameObject.SetActive(false);
			remainTimeLabel.gameObject.SetActive(false);

			slider.value = 0;
		} else if (_buttonType == UserSkillButtonType.Battle)
		{
			UISprite uiSprite = GetComponent<UISprite>();
			if (uiSprite != null)
			{
				// Battle slots resize the object's own UISprite, if it has one, to 116 by 116.
				uiSprite.width = 116;
				uiSprite.height = 116;
			}

			int index = userSkillCoolTimeInfoList.FindIndex(x => _skillType == x.skillType);

			// With no entry yet (a new run), the saved end time gives the remaining cooldown, so a
			// cooldown survives a restart; with none saved the skill starts ready.
			string currentDatetimeText = "";
			if (index == -1)
			{
				currentDatetimeText = PPManager.GetUserSkillTime(_skillType);
			}
			else
			{
				currentDatetimeText = PPManager.GetUserSkillTime(_skillType);
			}

			DateTime currentTime = MyDeviceTime.Instance.DateTimeNow();

			// The stored text is parsed with Convert.ToDateTime, the counterpart of the
			// DateTime.ToString written in OnSkillButtonClick. A positive difference means the
			// cooldown ends in the future.
			DateTime dt1 = Convert.ToDateTime(currentDatetimeText);
			TimeSpan timeSpan = dt1 - currentTime;

			double diffSec = timeSpan.TotalSeconds;

			if (index == -1)
			{
				UserSkillCoolTimeInfo info = new UserSkillCoolTimeInfo();
				info.skillType = _skillType;
				// Example: a skill whose buffed cool time is 60, saved with 45 s left, gets
				// isRunSkill and isRunSkillOnce set to true and limitTime set to 45. UpdateSlider
				// counts down from 45, and the slider starts at (60 - 45) / 60 = 0.25.
				if (diffSec > 0)
				{
					info.isRunSkill = true;
					info.newDuration = GetSkillCoolTime();
					info.isRunSkillOnce = true;
					info.limitTime = (float)diffSec;
				}
				else
				{
					info.isRunSkill = false;
					info.newDuration = GetSkillCoolTime();
					info.isRunSkillOnce = false;
					info.limitTime = info.newDuration;
				}
				userSkillCoolTimeInfoList.Add(info);
				_userSkillCoolTimeInfo = info;
			}
			else
			{
				_userSkillCoolTimeInfo = userSkillCoolTimeInfoList[index];
				// An existing entry takes the saved remaining time only while it is still
				// positive; otherwise it keeps its own state.
				if (diffSec > 0)
				{
					_userSkillCoolTimeInfo.limitTime = (float)diffSec;
				}
			}

			plusButton.gameObject.SetActive(false);
			userSkillButton.enabled = true;
			userSkillButton.normalSprite = MySprites.GetUserSkillImageName(_skillType, true);

			if (_userSkillCoolTimeInfo.isRunSkill)
			{
				userSkillButtonSprite.color = MySprites.HexToColor("41525bff");
				overLay.gameObject.SetActive(true);
				overLay.spriteName = MySprites.GetUserSkillImageName(_skillType, true);
				remainTimeLabel.gameObject.SetActive(true);
			}
			else
			{
				userSkillButtonSprite.color = Color.white;
				overLay.gameObject.SetActive(false);
				overLay.spriteName = MySprites.GetUserSkillImageName(_skillType, true);
				remainTimeLabel.gameObject.SetActive(false);
			}
		}
	}

	public void UpdateSlider(float deltaTime)
	{
		// Only battle buttons have a cooldown record, so the other modes return before touching
		// it.
		if (_buttonType != UserSkillButtonType.Battle)
		{
			return;
		}

		if (_userSkillCoolTimeInfo.isRunSkill)
		{
			userSkillButton.enabled = false;

			userSkillButtonSprite.color = MySprites.HexToColor("41525bff");

			// On the first update after a click, isRunSkillOnce is still false, so the full buffed
			// cooldown is loaded and the countdown runs on the following updates.
			if (_userSkillCoolTimeInfo.isRunSkillOnce == false)
			{
				_userSkillCoolTimeInfo.isRunSkillOnce = true;
				_userSkillCoolTimeInfo.newDuration = GetSkillCoolTime();
				_userSkillCoolTimeInfo.limitTime = _userSkillCoolTimeInfo.newDuration;
				// Slider and label updates are skipped while isVisible is false, but limitTime
				// still changes.
				if (_userSkillCoolTimeInfo.isVisible)
				{
					slider.value = 0;
					remainTimeLabel.text = MyUtils.GetRemainAdTimeString(_userSkillCoolTimeInfo.limitTime);
				}
			}
			else
			{
				_userSkillCoolTimeInfo.limitTime -= deltaTime;

				if (_userSkillCoolTimeInfo.isVisible)
				{
					// The fill rises from 0 to 1 as time passes; with newDuration 60 and limitTime
					// 15 it shows 0.75.
					slider.value = (_userSkillCoolTimeInfo.newDuration - _userSkillCoolTimeInfo.limitTime) / _userSkillCoolTimeInfo.newDuration;
				}
			}

			// On expiry the record returns to a ready state with a fresh full duration, and the
			// overlay and timer are hidden.
			if (_userSkillCoolTimeInfo.limitTime <= 0)
			{
				_userSkillCoolTimeInfo.newDuration = GetSkillCoolTime();
				_userSkillCoolTimeInfo.limitTime = _userSkillCoolTimeInfo.newDuration;
				_userSkillCoolTimeInfo.isRunSkill = false;
				_userSkillCoolTimeInfo.isRunSkillOnce = false;

				userSkillButtonSprite.color = Color.white;
				overLay.gameObject.SetActive(false);
				remainTimeLabel.gameObject.SetActive(false);
			}
			else
			{
				if (_userSkillCoolTimeInfo.isVisible)
				{
					remainTimeLabel.text = MyUtils.GetRemainAdTimeString(_userSkillCoolTimeInfo.limitTime);
				}
			}
		}
		else
		{
			// While no cooldown runs, the button is re-enabled on each call.
			userSkillButton.enabled = true;
		}
	}

	/// <summary>
	/// The table value, in whole seconds, is read before the UserSkillTime buff is applied. A skill
	/// type not listed here yields 0 before buffs.
	/// </summary>
	float GetSkillCoolTime()
	{
		float coolTime = 0;
		if (_skillType == UserSkillType.Meteo)
		{
			coolTime = _gm.commonTable.MeteoSkillCoolTime;
		}
		else if (_skillType == UserSkillType.Freeze)
		{
			coolTime = _gm.commonTable.FreezeSkillCoolTime;
		}
		else if (_skillType == UserSkillType.Heal)
		{
			coolTime = _gm.commonTable.HealSkillCoolTime;
		}
		else if (_skillType == UserSkillType.Fear)
		{
			coolTime = _gm.commonTable.FearSkillCoolTime;
		}
		else if (_skillType == UserSkillType.Invincible)
		{
			coolTime = _gm.commonTable.InvincibleSkillCoolTime;
		}

		return (float)_gm.buffUtils.GetTotalStatDetails(BuffTeamType.StageTeam, coolTime, BuffType.UserSkillTime).total;
	}
	public void OnSkillButtonClick()
	{
		if (_buttonType == UserSkillButtonType.Battle)
		{
			if (BattleManager.instance.IsBattleDone)
			{
				return;
			}
			// A click is ignored once the countdown has started.
			if (_userSkillCoolTimeInfo.isRunSkillOnce)
			{
				return;
			}

			overLay.gameObject.SetActive(true);
			userSkillButtonSprite.color = MySprites.HexToColor("41525bff");
			remainTimeLabel.gameObject.SetActive(true);

			_userSkillCoolTimeInfo.isRunSkill = true;
			_userSkillCoolTimeInfo.isRunSkillOnce = false;

			DateTime dt = MyDeviceTime.Instance.DateTimeNow();

			// The end time is now plus the buffed cooldown. It is stored as text so UpdateInfo can
			// restore the remaining time later.
			string aftertime = dt.AddSeconds(GetSkillCoolTime()).ToString();

			PPManager.SetUserSkillTime(_skillType, aftertime);

			if (_skillType == UserSkillType.Meteo)
			{
				BattleManager.instance._StartUserSkillItem(UserSkillType.Meteo);
			}
			else if (_skillType == UserSkillType.Freeze)
			{
				// Freeze, Heal and Invincible are not restarted while already active, yet the
				// cooldown and saved end time above apply anyway.
				if (BattleManager.instance.IsInFreeze == false)
				{
					BattleManager.instance._StartUserSkillItem(UserSkillType.Freeze);
				}
			}
			else if (_skillType == UserSkillType.Heal)
			{
				if (BattleManager.instance.IsInHeal == false)
				{
					BattleManager.instance._StartUserSkillItem(UserSkillType.Heal);
				}
			}
			else if (_skillType == UserSkillType.Fear)
			{
				BattleManager.instance._StartUserSkillItem(UserSkillType.Fear);
			}
			else if (_skillType == UserSkillType.Invincible)
			{
				if (BattleManager.instance.IsInInvincible == false)
				{
					BattleManager.instance._StartUserSkillItem(UserSkillType.Invincible);
				}
			}
		}
	}
		
	void SpawnMeteo()
	{
	}

	void SpawnIceball()
	{
	}

	public void OnPlusButtonClick()
	{
	}

	public void SetShowSelectedEffInSkillList(bool isShow)
	{
		ef_circle4.gameObject.SetActive(isShow);
	}

	public void SetShowSelectedEffInSkillTop(bool isShow)
	{
		ef_circle3.gameObject.SetActive(isShow);
	}
}
