using System;
using System.Collections.Generic;
using UnityEngine;
using MEC;

/// <summary>
/// Singleton holding the attendance rewards, one row per day of a reward set, loaded from a
/// content bundle; it survives scene loads.
/// </summary>
public class DailyRewardTable : MonoBehaviour
{
	public static DailyRewardTable instance;

	public bool isReady = false;

	public List<DailyRewardInfo> dailyRewardList;

	public int colDailyRewardId;
	public int colRewardSet;
	public int colDay;

	// two reward slots; columns ending in 1 and 2
	public int[] colRewardType = new int[2];
	public int[] colRewardValue = new int[2];
	public int[] colRewardCount = new int[2];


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
		dailyRewardList = new List<DailyRewardInfo>();

		// The name without ".txt" is both the bundle name and the asset name.
		string bundleName = "res_data_0104.txt".Replace(".txt", string.Empty);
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
	/// Row 0 is the header. Every row keeps both reward slots, "None" ones included, in column
	/// order. A bad number or enum name throws and stops the rest of the load, so isReady stays
	/// false.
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

				DailyRewardInfo info = new DailyRewardInfo();
				info.DailyRewardId = cells[colDailyRewardId];
				info.RewardSet = int.Parse(cells[colRewardSet]);
				info.Day = int.Parse(cells[colDay]);

				info.RewardList = new List<RewardListItemExpansion>();
				for (int j = 0; j < colRewardType.Length; j++)
				{
					RewardListItemExpansion item = new RewardListItemExpansion();
					item.RewardType = (RewardType)Enum.Parse(typeof(RewardType), cells[colRewardType[j]]);
					item.RewardValue = cells[colRewardValue[j]];
					item.RewardCount = int.Parse(cells[colRewardCount[j]]);
					info.RewardList.Add(item);
				}

				dailyRewardList.Add(info);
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
				case "DailyRewardId": colDailyRewardId = i; break;
				case "RewardSet": colRewardSet = i; break;
				case "Day": colDay = i; break;
				case "RewardType1": colRewardType[0] = i; break;
				case "RewardValue1": colRewardValue[0] = i; break;
				case "RewardCount1": colRewardCount[0] = i; break;
				case "RewardType2": colRewardType[1] = i; break;
				case "RewardValue2": colRewardValue[1] = i; break;
				case "RewardCount2": colRewardCount[1] = i; break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// The days of one reward set, in table order (day 1 first); empty for an unknown set.
	/// </summary>
	public List<DailyRewardInfo> GetDailyRewardListFromRewardSet(int rewardSet)
	{
		return dailyRewardList.FindAll(x => x.RewardSet == rewardSet);
	}
}
