using System;
using System.Collections.Generic;
using System.Text;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The stage's team view before a battle: the stage, the team with its power, the enemies it will
/// meet; from here the team is edited and the battle started.
/// </summary>
public class StageCharInfoManager : MonoBehaviour
{
	public static StageCharInfoManager instance;

	private Action<bool> _callbackFunc;

	public UILabel stageLabel;
	public UILabel teamPowerLabel;
	public UIGrid deckCharGrid;
	public UIGrid enemyCharGrid;

	private string _stageDeckCharItemName = "StageDeckCharItem";
	private string _charMiniEnemyItemName = "CharMiniEnemyItem";
	private StringBuilder _sb = new StringBuilder();

	private StageInfo _stageInfo;
	public StageInfo StageInfo
	{
		get
		{
			return _stageInfo;
		}
		set
		{
			_stageInfo = value;
		}
	}

	private bool _isStageCharInfoManagerActive;
	public bool IsStageCharInfoManagerActive
	{
		get
		{
			return _isStageCharInfoManagerActive;
		}
		set
		{
			_isStageCharInfoManagerActive = value;
		}
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// Shows the saved current stage. The callback is called with true when the view closes.
	/// </summary>
	public void InitStageCharInfo(Action<bool> callback)
	{
		_callbackFunc = callback;
		IsStageCharInfoManagerActive = true;

		StageInfo = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.CurrStage);

		stageLabel.text = _sb.AppendFormat("{0}-{1}", StageInfo.Chapter, StageInfo.ChapterStageNum).ToString();
		_sb.Length = 0;

		RemoveStageCharInfo();
		ShowDeckChar();
		ShowEnemyChar();
	}

	public void ShowDeckChar()
	{
		List<string> teamObjectIdList = GameData.instance.GetCurrentTeamExceptNone();

		for (int i = 0; i < teamObjectIdList.Count; i++)
		{
			Transform itemTr = PoolManager.Pools["UI"].Spawn(_stageDeckCharItemName, deckCharGrid.transform);
			itemTr.localScale = Vector3.one;
			itemTr.localPosition = new Vector3(0f, 0f, -100f);

			itemTr.GetComponent<StageDeckCharItem>().SetStageDeckCharItem(GameData.instance.GetGDCharFromObjectId(teamObjectIdList[i]));
		}

		deckCharGrid.Reposition();

		UpdateTeamPower();
	}

	/// <summary>
	/// The stage's enemies at the levels they come with, then its boss.
	/// </summary>
	public void ShowEnemyChar()
	{
		for (int i = 0; i < StageInfo.EnemySpawnInfoList.Count; i++)
		{
			EnemySpawnInfo spawnInfo = StageInfo.EnemySpawnInfoList[i];
			AddEnemyChar(spawnInfo.E_CharId, spawnInfo.E_Lv);
		}

		if (!StageInfo.BossSpawnInfo.Boss_CharId.Equals("None"))
		{
			AddEnemyChar(StageInfo.BossSpawnInfo.Boss_CharId, StageInfo.BossSpawnInfo.Boss_Lv);
		}

		enemyCharGrid.Reposition();
	}

	void AddEnemyChar(string charId, int level)
	{
		Transform itemTr = PoolManager.Pools["UI"].Spawn(_charMiniEnemyItemName, enemyCharGrid.transform);
		itemTr.localScale = Vector3.one;
		itemTr.localPosition = new Vector3(0f, 0f, -100f);

		GD_Char gd_char = CharSettingManager.instance.DefaultSetGDChar(CharTable.instance.GetCharInfo(charId), 0, true);
		gd_char.Level = level;
		itemTr.GetComponent<CharMiniEnemyItem>().SetCharMiniItem(gd_char);
	}

	public void RemoveStageCharInfo()
	{
		List<Transform> deckItems = deckCharGrid.GetChildList();
		for (int i = 0; i < deckItems.Count; i++)
		{
			PoolManager.Pools["UI"].Despawn(deckItems[i], Pool_UI.instance.transform);
		}

		List<Transform> enemyItems = enemyCharGrid.GetChildList();
		for (int i = 0; i < enemyItems.Count; i++)
		{
			PoolManager.Pools["UI"].Despawn(enemyItems[i], Pool_UI.instance.transform);
		}
	}

	public void UpdateTeamPower()
	{
		teamPowerLabel.text = CharSettingManager.instance.GetTeamPower().ToString();
	}

	/// <summary>
	/// Redraws every team card from the saved hero, so its power follows an evolve or transcend.
	/// </summary>
	public void UpdateCharPower()
	{
		List<Transform> deckItems = deckCharGrid.GetChildList();
		for (int i = 0; i < deckItems.Count; i++)
		{
			StageDeckCharItem item = deckItems[i].GetComponent<StageDeckCharItem>();
			item.SetStageDeckCharItem(GameData.instance.GetGDCharFromObjectId(item.charItem.GD_Char_r.objectId));
		}
	}

	/// <summary>
	/// The card of the team hero with this CharId, or null.
	/// </summary>
	public GameObject FindCharObjByCharId(string charId)
	{
		List<Transform> deckItems = deckCharGrid.GetChildList();
		for (int i = 0; i < deckItems.Count; i++)
		{
			CharItem charItem = deckItems[i].GetComponent<StageDeckCharItem>().charItem;
			if (charItem.GD_Char_r.CharId == charId)
			{
				return charItem.gameObject;
			}
		}

		return null;
	}

	public void OnCharSettingButtonClick()
	{
		SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
		PopupManager.instance.ShowCharSettingManager(delegate(bool bRc){});
	}

	/// <summary>
	/// From the stage select the battle starts as its start button does; from a result screen the
	/// stage shown is played at once.
	/// </summary>
	public void OnBattleStartButtonClick()
	{
		PuzzleManager puzzleManager = PuzzleManager.instance;
		bool isFromResult = puzzleManager.stageClearInfoObj.activeSelf
			|| puzzleManager.stageFailInfoObj.activeSelf
			|| puzzleManager.stageFirstFailInfoObj.activeSelf;

		DestroyMe();

		if (isFromResult)
		{
			SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

			puzzleManager.stageClearInfoObj.SetActive(false);
			puzzleManager.stageFailInfoObj.SetActive(false);
			puzzleManager.stageFirstFailInfoObj.SetActive(false);

			puzzleManager.RestartStage();
		}
		else
		{
			StageInfoManager.instance.BattleStart();
		}
	}

	public void OnCloseButtonClick()
	{
		SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
		DestroyMe();
	}

	void DestroyMe()
	{
		RemoveStageCharInfo();
		IsStageCharInfoManagerActive = false;

		if (_callbackFunc != null)
		{
			_callbackFunc(true);
			_callbackFunc = null;
		}

		gameObject.SetActive(false);
	}
}
