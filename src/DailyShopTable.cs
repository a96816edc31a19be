using System;
using System.Collections.Generic;
using UnityEngine;
using MEC;

/// <summary>
/// Singleton holding the daily shop's offers for each shop day, loaded from a content bundle; it
/// survives scene loads.
/// </summary>
public class DailyShopTable : MonoBehaviour
{
	public static DailyShopTable instance;

	public bool isReady = false;

	public List<DailyShopInfo> dailyShopList;

	public int colDailyShopId;
	public int colDay;
	public int colLimitedCount;
	public int colPurchaseType;
	public int colUse;
	public int colRewardType;
	public int colRewardValue;
	public int colRewardCount;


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
		dailyShopList = new List<DailyShopInfo>();

		// The name without ".txt" is both the bundle name and the asset name.
		string bundleName = "res_data_0103.txt".Replace(".txt", string.Empty);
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

				DailyShopInfo info = new DailyShopInfo();
				info.DailyShopId = cells[colDailyShopId];
				info.Day = int.Parse(cells[colDay]);
				info.LimitedCount = int.Parse(cells[colLimitedCount]);
				info.PurchaseType = (PurchaseType)Enum.Parse(typeof(PurchaseType), cells[colPurchaseType]);
				info.Use = int.Parse(cells[colUse]);
				info.RewardType = (RewardType)Enum.Parse(typeof(RewardType), cells[colRewardType]);
				info.RewardValue = cells[colRewardValue];
				info.RewardCount = int.Parse(cells[colRewardCount]);

				dailyShopList.Add(info);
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
				case "DailyShopId": colDailyShopId = i; break;
				case "Day": colDay = i; break;
				case "LimitedCount": colLimitedCount = i; break;
				case "PurchaseType": colPurchaseType = i; break;
				case "Use": colUse = i; break;
				case "RewardType": colRewardType = i; break;
				case "RewardValue": colRewardValue = i; break;
				case "RewardCount": colRewardCount = i; break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// The offers of one shop day, in table order; empty for a day without rows (day 0 before the
	/// shop first opens).
	/// </summary>
	public List<DailyShopInfo> GetDailyShopInfoByDay(int day)
	{
		return dailyShopList.FindAll(x => x.Day == day);
	}

	/// <summary>
	/// The highest shop day; after it the shop starts again at day 1. 0 for an empty table.
	/// </summary>
	public int GetLastDay()
	{
		int lastDay = 0;
		for (int i = 0; i < dailyShopList.Count; i++)
		{
			if (dailyShopList[i].Day > lastDay)
				lastDay = dailyShopList[i].Day;
		}
		return lastDay;
	}
}
