using System;
using System.Collections.Generic;
using UnityEngine;
using MEC;

/// <summary>
/// Singleton holding the star rewards of each chapter and difficulty, loaded from a content
/// bundle; it survives scene loads.
/// </summary>
public class ChapterRewardTable : MonoBehaviour
{
	public static ChapterRewardTable instance;

	public bool isReady = false;

	public List<ChapterRewardInfo> chapterRewardList;

	public int colChapterRewardId;
	public int colChapter;
	public int colDifficultyType;
	public int colStarCount;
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
		chapterRewardList = new List<ChapterRewardInfo>();

		// The name without ".txt" is both the bundle name and the asset name.
		string bundleName = "res_data_0013.txt".Replace(".txt", string.Empty);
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

				ChapterRewardInfo info = new ChapterRewardInfo();
				info.ChapterRewardId = cells[colChapterRewardId];
				info.Chapter = int.Parse(cells[colChapter]);
				info.DifficultyType = (DifficultyType)Enum.Parse(typeof(DifficultyType), cells[colDifficultyType]);
				info.StarCount = int.Parse(cells[colStarCount]);
				info.RewardType = (RewardType)Enum.Parse(typeof(RewardType), cells[colRewardType]);
				info.RewardValue = cells[colRewardValue];
				info.RewardCount = int.Parse(cells[colRewardCount]);

				chapterRewardList.Add(info);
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
				case "ChapterRewardId": colChapterRewardId = i; break;
				case "Chapter": colChapter = i; break;
				case "DifficultyType": colDifficultyType = i; break;
				case "StarCount": colStarCount = i; break;
				case "RewardType": colRewardType = i; break;
				case "RewardValue": colRewardValue = i; break;
				case "RewardCount": colRewardCount = i; break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// The star rewards of one chapter at one difficulty, in table order (fewest stars first);
	/// empty for a chapter without rewards.
	/// </summary>
	public List<ChapterRewardInfo> GetChapterRewardInfoByChapter(int chapter, DifficultyType type)
	{
		return chapterRewardList.FindAll(x => x.Chapter == chapter && x.DifficultyType == type);
	}
}
