using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using MEC;

/// <summary>
/// Singleton holding the laboratory upgrades of every category (battle, puzzle, spell, camp and
/// legend), loaded from a content bundle, and the values the player's bought levels give.
/// </summary>
public class LabBuffTable : MonoBehaviour
{
	public static LabBuffTable instance;

	public bool isReady = false;

	/// <summary>
	/// Table order, which is the order the laboratory lists its rows in.
	/// </summary>
	public List<LabBuffInfo> labBuffList;

	public int colBuffId;
	public int colBuffCat;
	public int colBuffType;
	public int colInitValue;
	public int colIncValue;
	public int colPurchaseType;
	public int colInitUse;
	public int colIncUse;
	public int colLegendCharId;
	public int colLegendGetList;


	void Awake()
	{
		// Only the first instance loads; later copies destroy themselves.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);

			InitTable();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void InitTable()
	{
		labBuffList = new List<LabBuffInfo>();

		// The name without ".txt" is both the bundle name and the asset name.
		string bundleName = "res_data_0004.txt".Replace(".txt", string.Empty);
		Timing.RunCoroutine(Singleton<MyAssetBundleManager>.Instance._LoadAssetBundleDB(bundleName,
			bundleName,
			1,
			(textAsset) =>
			{
				AES _aes = new AES("AES_256_KEY_PLACEHOLDER", "AES_256_IV_PLACEHOLDER");
				string decrypted = _aes.Decrypt(textAsset.text);
				ApplyContents(decrypted);
				MyAssetBundleManager.UnloadAssetBundle(bundleName, 1);
			}));
	}

	/// <summary>
	/// Row 0 is the header. A bad number or enum name throws and stops the rest of the load, so
	/// isReady stays false.
	/// </summary>
	void ApplyContents(string decrypted)
	{
		List<string> rows = CSVReader.GetStringArray(CSVReader.SplitCsvGrid(decrypted));

		for (int i = 0; i < rows.Count; i++)
		{
			if (i == 0)
			{
				InitColumn(rows[i]);
			}
			else
			{
				string[] cells = rows[i].Split('|');

				LabBuffInfo info = new LabBuffInfo();
				info.BuffId = cells[colBuffId];
				info.BuffCat = (BuffCat)Enum.Parse(typeof(BuffCat), cells[colBuffCat]);
				info.BuffType = (BuffType)Enum.Parse(typeof(BuffType), cells[colBuffType]);
				info.InitValue = float.Parse(cells[colInitValue], CultureInfo.InvariantCulture);
				info.IncValue = float.Parse(cells[colIncValue], CultureInfo.InvariantCulture);
				info.PurchaseType = (PurchaseType)Enum.Parse(typeof(PurchaseType), cells[colPurchaseType]);
				info.InitUse = int.Parse(cells[colInitUse]);
				info.IncUse = float.Parse(cells[colIncUse], CultureInfo.InvariantCulture);
				info.LegendCharId = cells[colLegendCharId];

				// Hero ids are separated by ','; "None" leaves the list empty.
				info.LegendGetList = new List<string>();
				if (cells[colLegendGetList] != "None")
				{
					info.LegendGetList.AddRange(cells[colLegendGetList].Split(','));
				}

				labBuffList.Add(info);
			}
		}

		isReady = true;
	}

	/// <summary>
	/// Header names must match exactly; an unknown name is ignored and a missing one leaves its
	/// index at 0.
	/// </summary>
	void InitColumn(string col)
	{
		string[] cells = col.Split('|');

		for (int i = 0; i < cells.Length; i++)
		{
			switch (cells[i])
			{
				case "BuffId": colBuffId = i; break;
				case "BuffCat": colBuffCat = i; break;
				case "BuffType": colBuffType = i; break;
				case "InitValue": colInitValue = i; break;
				case "IncValue": colIncValue = i; break;
				case "PurchaseType": colPurchaseType = i; break;
				case "InitUse": colInitUse = i; break;
				case "IncUse": colIncUse = i; break;
				case "LegendCharId": colLegendCharId = i; break;
				case "LegendGetList": colLegendGetList = i; break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// The value of one row at the level the player bought: InitValue + BuffLv * IncValue, or
	/// BuffLv * IncValue alone without the base. A row not bought has level 0; an id without a row
	/// of that BuffType gives 0.
	/// </summary>
	double GetBuffValue(List<LabUserBuffInfo> userBuffs, string buffId, BuffType buffType, bool isAddInitValue)
	{
		LabBuffInfo info = labBuffList.Find(x => x.BuffId == buffId && x.BuffType == buffType);
		if (info.BuffId == null)
			return 0d;

		int buffLv = userBuffs.Find(x => x.LabBuff.BuffId == buffId).BuffLv;

		return isAddInitValue ? GetLabBuffValue(info, buffLv) : buffLv * (double)(float)info.IncValue;
	}

	/// <summary>
	/// A row's effect at a level: InitValue + buffLv * IncValue (the lab rows show now and next).
	/// </summary>
	public double GetLabBuffValue(LabBuffInfo info, int buffLv)
	{
		return (float)info.InitValue + buffLv * (double)(float)info.IncValue;
	}

	/// <summary>
	/// A camp upgrade bought in the laboratory (flat: Atk, Hp, damage range, seconds off the camp
	/// cannon's cool time).
	/// </summary>
	public float CampBuffValue(string buffId, BuffType buffType)
	{
		return (float)GetBuffValue(GameData.instance.userInfo.LabCampBuffs, buffId, buffType, true);
	}

	/// <summary>
	/// A spell upgrade. The "enhance" rows carry the spell's own strength at level 0 in InitValue;
	/// the cool time decreases are asked for without it.
	/// </summary>
	public double SpellBuffValue(string buffId, BuffType buffType, bool isAddInitValue = true)
	{
		return GetBuffValue(GameData.instance.userInfo.LabSpellBuffs, buffId, buffType, isAddInitValue);
	}

	/// <summary>
	/// A puzzle upgrade (the gold the stage pays).
	/// </summary>
	public double PuzzleBuffValue(string buffId, BuffType buffType)
	{
		return GetBuffValue(GameData.instance.userInfo.LabPuzzleBuffs, buffId, buffType, true);
	}

	/// <summary>
	/// A battle upgrade (puzzle MP cap and cost).
	/// </summary>
	public float BattleBuffValue(string buffId, BuffType buffType)
	{
		return (float)GetBuffValue(GameData.instance.userInfo.LabBattleBuffs, buffId, buffType, true);
	}

	/// <summary>
	/// The legend rows, in table order.
	/// </summary>
	public List<LabBuffInfo> GetLegendLabBuffInfoList()
	{
		return labBuffList.FindAll(x => x.BuffCat == BuffCat.Legend);
	}
}
