/*
 * Shows the player's currency HUD and applies gold and cash changes to _gm.gameData.userInfo. Cash
 * changes and gold decreases write the stored value and then refresh their label. Gold increases
 * instead send a gold point block to PuzzleManager, and orb increases only spawn a "+N" popup.
 * UpdateGameMoneyShow chooses which currency icons are visible, and _StartInit fills the labels
 * once GameMaster and GameData are ready.
 */
using System.Collections.Generic;
using MEC;

using System.Text;
using UnityEngine;
using PathologicalGames;

public class GameMoneyInfo : MonoBehaviour 
{
	public static GameMoneyInfo instance;
	
	public UISprite bgSprite;

	public UILabel goldLabel;
	public UILabel cashLabel;
	public UILabel soulLabel;
	public UILabel honorLabel;
	public UILabel orbLabel;
	public UILabel abilityLabel;
	public UILabel bossTokenLabel;
	public UILabel archeologyExpLabel;

    public Transform cashGetPivotTr;
    public Transform goldGetPivotTr;
    public Transform orbGetPivotTr;

    public GameObject cashIcon;
    public GameObject soulIcon;
    public GameObject honorIcon;
    public GameObject goldIcon;
    public GameObject orbIcon;
    public GameObject abilityIcon;
    public GameObject bossTokenIcon;
    public GameObject archeologyExpIcon;

    
	GameMaster _gm;
	StringBuilder _sb;

    /// <summary>
    /// Holds the HUD's local position as captured in Start; RestorePosition moves the HUD back to
    /// it.
    /// </summary>
    Vector3 _orgPos;

	void Awake()
	{
		if (instance == null) 
		{
			instance = this;
		}
	}

	/// <summary>
	/// _gm may still be null here, and _StartInit reassigns it once GameMaster is ready. _sb must
	/// exist before IncreaseOrb formats text.
	/// </summary>
	void Start () 
	{
		_gm = GameMaster.instance;
		_sb = new StringBuilder();
        _orgPos = transform.localPosition;

		Timing.RunCoroutine(_StartInit());

        UpdateGameMoneyShow(GameMoneyShowKind.GameMoney_Quest);
    }

    /// <summary>
    /// Hides all eight icons first so none linger from the previous kind, then turns on four for
    /// the requested kind. Quest, Buff_Orb and any unlisted kind share the cash, orb, soul and gold
    /// set.
    /// </summary>
    public void UpdateGameMoneyShow(GameMoneyShowKind kind)
    {
        cashIcon.SetActive(false);
        soulIcon.SetActive(false);
        honorIcon.SetActive(false);
        goldIcon.SetActive(false);
        orbIcon.SetActive(false);
        abilityIcon.SetActive(false);
        bossTokenIcon.SetActive(false);
        archeologyExpIcon.SetActive(false);

        switch (kind)
        {
            case GameMoneyShowKind.GameMoney_Quest:
            case GameMoneyShowKind.GameMoney_Buff_Orb:
            default:
                {
                    cashIcon.SetActive(true);
                    orbIcon.SetActive(true);
                    soulIcon.SetActive(true);
                    goldIcon.SetActive(true);
                }
                break;
            case GameMoneyShowKind.GameMoney_Explore:
                {
                    cashIcon.SetActive(true);
                    orbIcon.SetActive(true);
                    archeologyExpIcon.SetActive(true);
                    goldIcon.SetActive(true);
                }
                break;
            case GameMoneyShowKind.GameMoney_Buff_Primium:
                {
                    cashIcon.SetActive(true);
                    honorIcon.SetActive(true);
                    goldIcon.SetActive(true);
                    bossTokenIcon.SetActive(true);
                }
                break;
            case GameMoneyShowKind.GameMoney_DailyMission:
                {
                    cashIcon.SetActive(true);
                    honorIcon.SetActive(true);
                    soulIcon.SetActive(true);
                    abilityIcon.SetActive(true);
                }
                break;
            case GameMoneyShowKind.GameMoney_Challenge:
                {
                    cashIcon.SetActive(true);
                    honorIcon.SetActive(true);
                    bossTokenIcon.SetActive(true);
                    goldIcon.SetActive(true);
                }
                break;
        }
    }



	IEnumerator<float> _StartInit()
	{
		while (GameMaster.instance == null || 
			GameMaster.instance.isReady == false)
		{
			yield return Timing.WaitForOneFrame;
		}

		_gm = GameMaster.instance;


		while (GameData.instance == null ||
				GameData.instance.isReady == false)
		{
			yield return Timing.WaitForOneFrame;
		}

		UpdateGameMoneyLabel();
	}
	
	/// <summary>
	/// Truncates value to int before adding, so 12.9 adds 12. The stored gold changes even when
	/// Pool_UI is missing; only the point block is skipped.
	/// </summary>
	public void IncreaseGold(double value)
	{
		_gm.gameData.userInfo.Gold = _gm.gameData.userInfo.Gold + (int)value;


        if (Pool_UI.instance == null)
        {
            return;
        }




        PuzzlePointInfo puzzleBlockInfo;
        puzzleBlockInfo = new PuzzlePointInfo();
        puzzleBlockInfo.puzzleBlockType = PuzzlePointType.Gold;
        puzzleBlockInfo.value = (int)value;
        puzzleBlockInfo.isIconPop = true;

        // The block carries the same truncated amount and requests an icon pop. This method does
        // not call UpdateGoldLabel.
        PuzzleManager.instance.AddBlockPoint(puzzleBlockInfo);
	}

    /// <summary>
    /// Changes no stored orb amount here; it only shows the popup, and does nothing when Pool_UI is
    /// missing.
    /// </summary>
    public void IncreaseOrb(int value)
    {
        if (Pool_UI.instance == null)
        {
            return;
        }

        // Spawned under goldGetPivotTr, then moved under orbGetPivotTr with scale and position
        // reset so the popup sits at the orb pivot's origin.
        Transform tempTr = PathologicalGames.PoolManager.Pools["UI"].Spawn("OrbGetEff", Vector3.zero, Quaternion.identity, goldGetPivotTr);
        tempTr.SetParent(orbGetPivotTr);
        tempTr.localScale = Vector3.one;
        tempTr.localPosition = Vector3.zero;

        // Clears the shared builder, then wraps the amount in NGUI colour markup using the orb
        // label colour.
        _sb.Length = 0;
        _sb.AppendFormat("[{0}]+{1}[-]", 
            MySprites.color_orb_label_n, 
            NumUtils.NumToString(value));

        tempTr.GetComponent<GoldGetEff>().SetText(_sb.ToString());
    }



	public void DecreaseGold( double value)
	{
		_gm.gameData.userInfo.Gold = _gm.gameData.userInfo.Gold - (int)value;

		UpdateGoldLabel();
	}

	public void IncreaseCash( int value)
	{
		_gm.gameData.userInfo.Cash = _gm.gameData.userInfo.Cash + value;

		UpdateCashLabel();
	}

	public void DecreaseCash( int value)
	{
		_gm.gameData.userInfo.Cash = _gm.gameData.userInfo.Cash - value;

		UpdateCashLabel();
	}

	public void UpdateGoldLabel()
	{
		// Gold is formatted with NumUtils.NumToString, while cash uses plain ToString.
		goldLabel.text = NumUtils.NumToString(_gm.gameData.userInfo.Gold);
	}

	public void UpdateCashLabel()
	{
		cashLabel.text = _gm.gameData.userInfo.Cash.ToString();
	}

	public void UpdateGameMoneyLabel()
	{
		UpdateGoldLabel();
		UpdateCashLabel();
	}


    public void RestorePosition()
    {
        transform.localPosition = _orgPos;
    }

}
