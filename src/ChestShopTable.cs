using System;
using System.Collections.Generic;
using UnityEngine;
using MEC;

/// <summary>
/// Singleton holding the hero chests (one row per chest ItemType), loaded from a content bundle;
/// it survives scene loads.
/// </summary>
public class ChestShopTable : MonoBehaviour
{
	public static ChestShopTable instance;

	public bool isReady = false;

	/// <summary>
	/// Table order, which is the order the chest shop spawns its rows in.
	/// </summary>
	public List<ChestShopInfo> chestShopList;

	public int colChestShopId;
	public int colMinRewardGold;
	public int colMaxRewardGold;

	// four reward slots; columns ending in 1 to 4
	public int[] colRewardType = new int[4];
	public int[] colRewardValue = new int[4];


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
		chestShopList = new List<ChestShopInfo>();

		// The name without ".txt" is both the bundle name and the asset name.
		string bundleName = "res_data_0102.txt".Replace(".txt", string.Empty);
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
	/// Row 0 is the header. Every row keeps all four reward slots, "None" ones included, in column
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

				ChestShopInfo info = new ChestShopInfo();
				info.ChestShopId = cells[colChestShopId];
				info.MinRewardGold = int.Parse(cells[colMinRewardGold]);
				info.MaxRewardGold = int.Parse(cells[colMaxRewardGold]);

				info.RewardList = new List<RewardListItem>();
				for (int j = 0; j < colRewardType.Length; j++)
				{
					RewardListItem item = new RewardListItem();
					item.RewardType = (RewardType)Enum.Parse(typeof(RewardType), cells[colRewardType[j]]);
					item.RewardValue = int.Parse(cells[colRewardValue[j]]);
					info.RewardList.Add(item);
				}

				chestShopList.Add(info);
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
				case "ChestShopId": colChestShopId = i; break;
				case "MinRewardGold": colMinRewardGold = i; break;
				case "MaxRewardGold": colMaxRewardGold = i; break;
				case "RewardType1": colRewardType[0] = i; break;
				case "RewardValue1": colRewardValue[0] = i; break;
				case "RewardType2": colRewardType[1] = i; break;
				case "RewardValue2": colRewardValue[1] = i; break;
				case "RewardType3": colRewardType[2] = i; break;
				case "RewardValue3": colRewardValue[2] = i; break;
				case "RewardType4": colRewardType[3] = i; break;
				case "RewardValue4": colRewardValue[3] = i; break;
				default:
					break;
			}
		}
	}
}
