/*
 * Loads the encrypted stage table once at startup and turns each data row into a StageInfo kept in
 * tableList. Awake keeps the first StageTable alive across scenes and starts InitTable, whose
 * asset bundle callback decrypts the text and passes it to ApplyContents. ApplyContents reads the
 * header row first through InitColumn, which fills the col* index fields, and then parses every
 * later row through those indexes. The column order in the data can therefore change without code
 * changes, as long as the titles match. GetStageInfo returns deep copies built by
 * AllocateNewStageInfo, while GetStageInfoSimple and GetChapterStageList return the stored rows
 * themselves.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MEC;
using UnityEngine;

public class StageTable : MonoBehaviour
{
	/// <summary>
	/// Set by the first StageTable to wake; later ones destroy themselves, so this always refers to
	/// the object that loaded the table.
	/// </summary>
	public static StageTable instance;

	/// <summary>
	/// Created empty by InitTable before loading starts, so it is non-null but can be empty while
	/// isReady is false; UpdateTable clears and refills it.
	/// </summary>
	public List<StageInfo> tableList;
	/// <summary>
	/// Set only at the end of ApplyContents, after every row has parsed; a parse exception leaves
	/// it unchanged, and UpdateTable does not reset it.
	/// </summary>
	public bool isReady = false;

	/// <summary>
	/// Zero-based field positions written by InitColumn from the header row; a title missing from
	/// the header leaves its field at whatever value it already had (0 by default).
	/// </summary>
	public int colStageId;
	public int colChapter;
	public int colDifficultyType;
	public int colChapterStageNum;
	public int colStageNum;
	public int colEnemyRewardGold;
	public int colBossRewardGold;
	public int colCampRewardGold;
	public int colMaxCapsuleCount;
	public int colSpRewardType;
	public int colSpRewardValue;
	public int colSpRewardCount;
	public int colStageTip;

	/// <summary>
	/// Six enemy slots, E1 to E6, each with the same seven columns; ApplyContents builds one
	/// EnemySpawnInfo for each slot whose CharId is not "None".
	/// </summary>
	public int colE1_CharId;
	public int colE1_Start;
	public int colE1_Interval;
	public int colE1_Count;
	public int colE1_Lv;
	public int colE1_Shield;
	public int colE1_New;

	public int colE2_CharId;
	public int colE2_Start;
	public int colE2_Interval;
	public int colE2_Count;
	public int colE2_Lv;
	public int colE2_Shield;
	public int colE2_New;

	public int colE3_CharId;
	public int colE3_Start;
	public int colE3_Interval;
	public int colE3_Count;
	public int colE3_Lv;
	public int colE3_Shield;
	public int colE3_New;

	public int colE4_CharId;
	public int colE4_Start;
	public int colE4_Interval;
	public int colE4_Count;
	public int colE4_Lv;
	public int colE4_Shield;
	public int colE4_New;

	public int colE5_CharId;
	public int colE5_Start;
	public int colE5_Interval;
	public int colE5_Count;
	public int colE5_Lv;
	public int colE5_Shield;
	public int colE5_New;

	public int colE6_CharId;
	public int colE6_Start;
	public int colE6_Interval;
	public int colE6_Count;
	public int colE6_Lv;
	public int colE6_Shield;
	public int colE6_New;

	/// <summary>
	/// Boss, camp and length columns are read for every row, with no "None" check in ApplyContents.
	/// </summary>
	public int colBoss_CharId;
	public int colBoss_Move;
	public int colBoss_Lv;
	public int colBoss_Scale;
	public int colBossCharShield;
	public int colCamp_CharId;
	public int colCamp_Lv;
	public int colStageLength;

	public int colE_HpAddBuff;
	public int colE_AtkAddBuff;
	public int colBoss_HpAddBuff;
	public int colBoss_AtkAddBuff;
	public int colCamp_HpAddBuff;
	public int colCamp_AtkAddBuff;


	/// <summary>
	/// A second StageTable, for example one in a scene that is loaded again, destroys its own
	/// GameObject so the table is loaded and parsed only once.
	/// </summary>
	private void Awake()
	{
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

	/// <summary>
	/// Both the asset bundle name and the asset name used by InitTable are this string with ".txt"
	/// removed.
	/// </summary>
	const string dbName = "res_data_0012" + ".txt";

	/// <summary>
	/// Returns at once; the MEC coroutine later invokes the callback, which decrypts the text
	/// asset, parses it and then unloads the bundle.
	/// </summary>
	private void InitTable()
	{
		tableList = new List<StageInfo>();

		string bundleName = dbName.Replace(".txt", string.Empty);
		Timing.RunCoroutine(MyAssetBundleManager.Instance._LoadAssetBundleDB(bundleName, bundleName, 1, textAsset =>
		{
			AES _aes = new AES("YOUR_AES_KEY_32_CHARACTERS_HERE!", "YOUR_AES_IV_32_CHARACTERS_HERE!!");
			string decrypted = _aes.Decrypt(textAsset.text);
			ApplyContents(decrypted);
			// Unloading comes after ApplyContents has finished with textAsset.text, so the asset
			// is no longer read once the bundle is released.
			MyAssetBundleManager.UnloadAssetBundle(bundleName, 1);
		}));
	}


	/// <summary>
	/// Replaces all rows with newly decrypted text; the column indexes are read again from the new
	/// header, so the new text may order its columns differently.
	/// </summary>
	public void UpdateTable(string decrypted)
	{
		tableList.Clear();
		ApplyContents(decrypted);
	}

	#region LoadTable

	/// <summary>
	/// Synchronous path that loads from Resources under "db/" and then decrypts and parses the text
	/// the same way as the bundle callback.
	/// </summary>
	private void LoadTable(string dbName)
	{
		string filePath = "db/" + dbName.Replace(".txt", string.Empty);
		TextAsset textData = Resources.Load(filePath) as TextAsset;
		AES _aes = new AES("YOUR_AES_KEY_32_CHARACTERS_HERE!", "YOUR_AES_IV_32_CHARACTERS_HERE!!");
		string decrypted = _aes.Decrypt(textData.text);
		ApplyContents(decrypted);
	}

	//Async
	private IEnumerator LoadTableAsync(string dbName)
	{
		// Unlike LoadTable, no "db/" prefix is added here, so the name is looked up at the
		// Resources root.
		string filePath = dbName.Replace(".txt", string.Empty);
		ResourceRequest request = Resources.LoadAsync(filePath);

		// Yielding the ResourceRequest suspends this Unity coroutine until the asset has finished
		// loading.
		yield return request;

		TextAsset textData = request.asset as TextAsset;
		AES _aes = new AES("YOUR_AES_KEY_32_CHARACTERS_HERE!", "YOUR_AES_IV_32_CHARACTERS_HERE!!");
		string decrypted = _aes.Decrypt(textData.text);
		ApplyContents(decrypted);

		yield return null;
	}

	#endregion


	/// <summary>
	/// Each entry from the CSVReader calls is one row whose fields are separated by '|'. Decimal
	/// fields use the invariant culture, so "1.5" reads the same on any device locale, while the
	/// int.Parse calls use the current culture. Enum columns must hold a member name or number,
	/// matched case-sensitively. Any bad value throws and stops the loop before isReady is set.
	/// </summary>
	private void ApplyContents(string decrypted)
	{
		List<string> dataStringArray = CSVReader.GetStringArray(CSVReader.SplitCsvGrid(decrypted));

		for (int lineIndex = 0; lineIndex < dataStringArray.Count; ++lineIndex)
		{
			// Entry 0 must be the header, because InitColumn has to set the col* fields before any
			// data row is indexed with them.
			if (lineIndex == 0)
			{
				string col = dataStringArray[lineIndex];
				InitColumn(col);
			}
			else
			{
				// A row with fewer fields than the largest column index it uses throws
				// IndexOutOfRangeException when that field is read.
				string[] dataString = dataStringArray[lineIndex].Split('|');

				StageInfo stageInfo = new StageInfo();
				// Each row gets its own list, so slots dropped as "None" simply leave it shorter.
				stageInfo.EnemySpawnInfoList = new List<EnemySpawnInfo>();
				stageInfo.StageId = dataString[colStageId];
				stageInfo.Chapter = int.Parse(dataString[colChapter]);
				stageInfo.DifficultyType = (DifficultyType)System.Enum.Parse(typeof(DifficultyType), dataString[colDifficultyType]);
				stageInfo.ChapterStageNum = int.Parse(dataString[colChapterStageNum]);
				stageInfo.StageNum = int.Parse(dataString[colStageNum]);
				stageInfo.EnemyRewardGold = double.Parse(dataString[colEnemyRewardGold], CultureInfo.InvariantCulture);
				stageInfo.BossRewardGold = double.Parse(dataString[colBossRewardGold], CultureInfo.InvariantCulture);
				stageInfo.CampRewardGold = double.Parse(dataString[colCampRewardGold], CultureInfo.InvariantCulture);
				stageInfo.MaxCapsuleCount = int.Parse(dataString[colMaxCapsuleCount]);
				stageInfo.SpRewardType = (RewardType)System.Enum.Parse(typeof(RewardType), dataString[colSpRewardType]);
				stageInfo.SpRewardValue = dataString[colSpRewardValue];
				stageInfo.SpRewardCount = int.Parse(dataString[colSpRewardCount]);
				stageInfo.StageTip = int.Parse(dataString[colStageTip]);

				// When CharId is exactly "None", the whole slot is skipped and its other six
				// columns are not parsed, so they may be blank. For example, if E1 and E3 are
				// filled and E2 is "None", the list holds two entries, E1 then E3, so a list
				// position is not a slot number.
				if (dataString[colE1_CharId] != "None")
				{
					EnemySpawnInfo spawnInfo = new EnemySpawnInfo();
					spawnInfo.E_CharId = dataString[colE1_CharId];
					spawnInfo.E_Start = float.Parse(dataString[colE1_Start], CultureInfo.InvariantCulture);
					spawnInfo.E_Interval = float.Parse(dataString[colE1_Interval], CultureInfo.InvariantCulture);
					spawnInfo.E_Count = int.Parse(dataString[colE1_Count]);
					spawnInfo.E_Lv = int.Parse(dataString[colE1_Lv]);
					spawnInfo.E_Shield = (CharShieldType)System.Enum.Parse(typeof(CharShieldType), dataString[colE1_Shield]);
					spawnInfo.E_New = int.Parse(dataString[colE1_New]);
					stageInfo.EnemySpawnInfoList.Add(spawnInfo);
				}

				if (dataString[colE2_CharId] != "None")
				{
					EnemySpawnInfo spawnInfo = new EnemySpawnInfo();
					spawnInfo.E_CharId = dataString[colE2_CharId];
					spawnInfo.E_Start = float.Parse(dataString[colE2_Start], CultureInfo.InvariantCulture);
					spawnInfo.E_Interval = float.Parse(dataString[colE2_Interval], CultureInfo.InvariantCulture);
					spawnInfo.E_Count = int.Parse(dataString[colE2_Count]);
					spawnInfo.E_Lv = int.Parse(dataString[colE2_Lv]);
					spawnInfo.E_Shield = (CharShieldType)System.Enum.Parse(typeof(CharShieldType), dataString[colE2_Shield]);
					spawnInfo.E_New = int.Parse(dataString[colE2_New]);
					stageInfo.EnemySpawnInfoList.Add(spawnInfo);
				}

				if (dataString[colE3_CharId] != "None")
				{
					EnemySpawnInfo spawnInfo = new EnemySpawnInfo();
					spawnInfo.E_CharId = dataString[colE3_CharId];
					spawnInfo.E_Start = float.Parse(dataString[colE3_Start], CultureInfo.InvariantCulture);
					spawnInfo.E_Interval = float.Parse(dataString[colE3_Interval], CultureInfo.InvariantCulture);
					spawnInfo.E_Count = int.Parse(dataString[colE3_Count]);
					spawnInfo.E_Lv = int.Parse(dataString[colE3_Lv]);
					spawnInfo.E_Shield = (CharShieldType)System.Enum.Parse(typeof(CharShieldType), dataString[colE3_Shield]);
					spawnInfo.E_New = int.Parse(dataString[colE3_New]);
					stageInfo.EnemySpawnInfoList.Add(spawnInfo);
				}

				if (dataString[colE4_CharId] != "None")
				{
					EnemySpawnInfo spawnInfo = new EnemySpawnInfo();
					spawnInfo.E_CharId = dataString[colE4_CharId];
					spawnInfo.E_Start = float.Parse(dataString[colE4_Start], CultureInfo.InvariantCulture);
					spawnInfo.E_Interval = float.Parse(dataString[colE4_Interval], CultureInfo.InvariantCulture);
					spawnInfo.E_Count = int.Parse(dataString[colE4_Count]);
					spawnInfo.E_Lv = int.Parse(dataString[colE4_Lv]);
					spawnInfo.E_Shield = (CharShieldType)System.Enum.Parse(typeof(CharShieldType), dataString[colE4_Shield]);
					spawnInfo.E_New = int.Parse(dataString[colE4_New]);
					stageInfo.EnemySpawnInfoList.Add(spawnInfo);
				}

				if (dataString[colE5_CharId] != "None")
				{
					EnemySpawnInfo spawnInfo = new EnemySpawnInfo();
					spawnInfo.E_CharId = dataString[colE5_CharId];
					spawnInfo.E_Start = float.Parse(dataString[colE5_Start], CultureInfo.InvariantCulture);
					spawnInfo.E_Interval = float.Parse(dataString[colE5_Interval], CultureInfo.InvariantCulture);
					spawnInfo.E_Count = int.Parse(dataString[colE5_Count]);
					spawnInfo.E_Lv = int.Parse(dataString[colE5_Lv]);
					spawnInfo.E_Shield = (CharShieldType)System.Enum.Parse(typeof(CharShieldType), dataString[colE5_Shield]);
					spawnInfo.E_New = int.Parse(dataString[colE5_New]);
					stageInfo.EnemySpawnInfoList.Add(spawnInfo);
				}

				if (dataString[colE6_CharId] != "None")
				{
					EnemySpawnInfo spawnInfo = new EnemySpawnInfo();
					spawnInfo.E_CharId = dataString[colE6_CharId];
					spawnInfo.E_Start = float.Parse(dataString[colE6_Start], CultureInfo.InvariantCulture);
					spawnInfo.E_Interval = float.Parse(dataString[colE6_Interval], CultureInfo.InvariantCulture);
					spawnInfo.E_Count = int.Parse(dataString[colE6_Count]);
					spawnInfo.E_Lv = int.Parse(dataString[colE6_Lv]);
					spawnInfo.E_Shield = (CharShieldType)System.Enum.Parse(typeof(CharShieldType), dataString[colE6_Shield]);
					spawnInfo.E_New = int.Parse(dataString[colE6_New]);
					stageInfo.EnemySpawnInfoList.Add(spawnInfo);
				}

				// Boss and camp objects are always created; a "None" boss or camp CharId is stored
				// as it is, and the boss's move, level, scale and shield columns must still parse.
				stageInfo.BossSpawnInfo = new BossSpawnInfo();
				stageInfo.BossSpawnInfo.Boss_CharId = dataString[colBoss_CharId];
				stageInfo.BossSpawnInfo.Boss_Move = float.Parse(dataString[colBoss_Move], CultureInfo.InvariantCulture);
				stageInfo.BossSpawnInfo.Boss_Lv = int.Parse(dataString[colBoss_Lv]);
				stageInfo.BossSpawnInfo.Boss_Scale = float.Parse(dataString[colBoss_Scale], CultureInfo.InvariantCulture);
				stageInfo.BossSpawnInfo.BossCharShield = (CharShieldType)System.Enum.Parse(typeof(CharShieldType), dataString[colBossCharShield]);

				stageInfo.CampSpawnInfo = new CampSpawnInfo();
				stageInfo.CampSpawnInfo.Camp_CharId = dataString[colCamp_CharId];
				stageInfo.CampSpawnInfo.Camp_Lv = int.Parse(dataString[colCamp_Lv]);

				stageInfo.StageLength = float.Parse(dataString[colStageLength], CultureInfo.InvariantCulture);

				stageInfo.E_HpAddBuff = int.Parse(dataString[colE_HpAddBuff]);
				stageInfo.E_AtkAddBuff = int.Parse(dataString[colE_AtkAddBuff]);
				stageInfo.Boss_HpAddBuff = int.Parse(dataString[colBoss_HpAddBuff]);
				stageInfo.Boss_AtkAddBuff = int.Parse(dataString[colBoss_AtkAddBuff]);
				stageInfo.Camp_HpAddBuff = int.Parse(dataString[colCamp_HpAddBuff]);
				stageInfo.Camp_AtkAddBuff = int.Parse(dataString[colCamp_AtkAddBuff]);

				// A row is added only after all its fields have parsed, so a failing row adds
				// nothing, and the exception also ends parsing of the rows after it.
				tableList.Add(stageInfo);
			}
		}

		isReady = true;
	}

	/// <summary>
	/// Maps each header title to its position. For example, the header "StageId|Chapter|..." sets
	/// colStageId = 0 and colChapter = 1. Titles not listed fall to default and are ignored; a
	/// title that appears twice keeps its later position.
	/// </summary>
	private void InitColumn(string col)
	{
		string[] colTitle = col.Split('|');

		for (int i = 0; i < colTitle.Length; i++)
		{
			switch (colTitle[i])
			{
				case "StageId":
					colStageId = i;
					break;
				case "Chapter":
					colChapter = i;
					break;
				case "DifficultyType":
					colDifficultyType = i;
					break;
				case "ChapterStageNum":
					colChapterStageNum = i;
					break;
				case "StageNum":
					colStageNum = i;
					break;
				case "EnemyRewardGold":
					colEnemyRewardGold = i;
					break;
				case "BossRewardGold":
					colBossRewardGold = i;
					break;
				case "CampRewardGold":
					colCampRewardGold = i;
					break;
				case "MaxCapsuleCount":
					colMaxCapsuleCount = i;
					break;
				case "SpRewardType":
					colSpRewardType = i;
					break;
				case "SpRewardValue":
					colSpRewardValue = i;
					break;
				case "SpRewardCount":
					colSpRewardCount = i;
					break;
				case "StageTip":
					colStageTip = i;
					break;

				case "E1_CharId":
					colE1_CharId = i;
					break;
				case "E1_Start":
					colE1_Start = i;
					break;
				case "E1_Interval":
					colE1_Interval = i;
					break;
				case "E1_Count":
					colE1_Count = i;
					break;
				case "E1_Lv":
					colE1_Lv = i;
					break;
				case "E1_Shield":
					colE1_Shield = i;
					break;
				case "E1_New":
					colE1_New = i;
					break;

				case "E2_CharId":
					colE2_CharId = i;
					break;
				case "E2_Start":
					colE2_Start = i;
					break;
				case "E2_Interval":
					colE2_Interval = i;
					break;
				case "E2_Count":
					colE2_Count = i;
					break;
				case "E2_Lv":
					colE2_Lv = i;
					break;
				case "E2_Shield":
					colE2_Shield = i;
					break;
				case "E2_New":
					colE2_New = i;
					break;

				case "E3_CharId":
					colE3_CharId = i;
					break;
				case "E3_Start":
					colE3_Start = i;
					break;
				case "E3_Interval":
					colE3_Interval = i;
					break;
				case "E3_Count":
					colE3_Count = i;
					break;
				case "E3_Lv":
					colE3_Lv = i;
					break;
				case "E3_Shield":
					colE3_Shield = i;
					break;
				case "E3_New":
					colE3_New = i;
					break;

				case "E4_CharId":
					colE4_CharId = i;
					break;
				case "E4_Start":
					colE4_Start = i;
					break;
				case "E4_Interval":
					colE4_Interval = i;
					break;
				case "E4_Count":
					colE4_Count = i;
					break;
				case "E4_Lv":
					colE4_Lv = i;
					break;
				case "E4_Shield":
					colE4_Shield = i;
					break;
				case "E4_New":
					colE4_New = i;
					break;

				case "E5_CharId":
					colE5_CharId = i;
					break;
				case "E5_Start":
					colE5_Start = i;
					break;
				case "E5_Interval":
					colE5_Interval = i;
					break;
				case "E5_Count":
					colE5_Count = i;
					break;
				case "E5_Lv":
					colE5_Lv = i;
					break;
				case "E5_Shield":
					colE5_Shield = i;
					break;
				case "E5_New":
					colE5_New = i;
					break;

				case "E6_CharId":
					colE6_CharId = i;
					break;
				case "E6_Start":
					colE6_Start = i;
					break;
				case "E6_Interval":
					colE6_Interval = i;
					break;
				case "E6_Count":
					colE6_Count = i;
					break;
				case "E6_Lv":
					colE6_Lv = i;
					break;
				case "E6_Shield":
					colE6_Shield = i;
					break;
				case "E6_New":
					colE6_New = i;
					break;

				case "Boss_CharId":
					colBoss_CharId = i;
					break;
				case "Boss_Move":
					colBoss_Move = i;
					break;
				case "Boss_Lv":
					colBoss_Lv = i;
					break;
				case "Boss_Scale":
					colBoss_Scale = i;
					break;
				case "BossCharShield":
					colBossCharShield = i;
					break;
				case "Camp_CharId":
					colCamp_CharId = i;
					break;
				case "Camp_Lv":
					colCamp_Lv = i;
					break;
				case "StageLength":
					colStageLength = i;
					break;

				case "E_HpAddBuff":
					colE_HpAddBuff = i;
					break;
				case "E_AtkAddBuff":
					colE_AtkAddBuff = i;
					break;
				case "Boss_HpAddBuff":
					colBoss_HpAddBuff = i;
					break;
				case "Boss_AtkAddBuff":
					colBoss_AtkAddBuff = i;
					break;
				case "Camp_HpAddBuff":
					colCamp_HpAddBuff = i;
					break;
				case "Camp_AtkAddBuff":
					colCamp_AtkAddBuff = i;
					break;

				default:
					break;
			}
		}
	}


	/// <summary>
	/// Builds fresh StageInfo, EnemySpawnInfo, BossSpawnInfo and CampSpawnInfo instances and copies
	/// the stored row field by field, so a caller can edit the result without touching tableList.
	/// Any field added to these types has to be copied here too, or the copy leaves it at its
	/// default. An index outside tableList throws from the list indexer.
	/// </summary>
	private StageInfo AllocateNewStageInfo(int index)
	{
		StageInfo stageInfo = new StageInfo();

		stageInfo.StageId = tableList[index].StageId;
		stageInfo.Chapter = tableList[index].Chapter;
		stageInfo.DifficultyType = tableList[index].DifficultyType;
		stageInfo.ChapterStageNum = tableList[index].ChapterStageNum;
		stageInfo.StageNum = tableList[index].StageNum;

		stageInfo.EnemyRewardGold = tableList[index].EnemyRewardGold;
		stageInfo.BossRewardGold = tableList[index].BossRewardGold;
		stageInfo.CampRewardGold = tableList[index].CampRewardGold;
		stageInfo.MaxCapsuleCount = tableList[index].MaxCapsuleCount;
		stageInfo.SpRewardType = tableList[index].SpRewardType;
		stageInfo.SpRewardValue = tableList[index].SpRewardValue;
		stageInfo.SpRewardCount = tableList[index].SpRewardCount;
		stageInfo.StageTip = tableList[index].StageTip;

		stageInfo.EnemySpawnInfoList = new List<EnemySpawnInfo>();
		for (int i = 0; i < tableList[index].EnemySpawnInfoList.Count; i++)
		{
			EnemySpawnInfo spawnInfo = new EnemySpawnInfo();
			spawnInfo.E_CharId = tableList[index].EnemySpawnInfoList[i].E_CharId;
			spawnInfo.E_Start = tableList[index].EnemySpawnInfoList[i].E_Start;
			spawnInfo.E_Interval = tableList[index].EnemySpawnInfoList[i].E_Interval;
			spawnInfo.E_Count = tableList[index].EnemySpawnInfoList[i].E_Count;
			spawnInfo.E_Lv = tableList[index].EnemySpawnInfoList[i].E_Lv;
			spawnInfo.E_Shield = tableList[index].EnemySpawnInfoList[i].E_Shield;
			spawnInfo.E_New = tableList[index].EnemySpawnInfoList[i].E_New;

			stageInfo.EnemySpawnInfoList.Add(spawnInfo);
		}

		stageInfo.BossSpawnInfo = new BossSpawnInfo();
		stageInfo.BossSpawnInfo.Boss_CharId = tableList[index].BossSpawnInfo.Boss_CharId;
		stageInfo.BossSpawnInfo.Boss_Lv = tableList[index].BossSpawnInfo.Boss_Lv;
		stageInfo.BossSpawnInfo.Boss_Scale = tableList[index].BossSpawnInfo.Boss_Scale;
		stageInfo.BossSpawnInfo.Boss_Move = tableList[index].BossSpawnInfo.Boss_Move;
		stageInfo.BossSpawnInfo.BossCharShield = tableList[index].BossSpawnInfo.BossCharShield;

		stageInfo.CampSpawnInfo = new CampSpawnInfo();
		stageInfo.CampSpawnInfo.Camp_CharId = tableList[index].CampSpawnInfo.Camp_CharId;
		stageInfo.CampSpawnInfo.Camp_Lv = tableList[index].CampSpawnInfo.Camp_Lv;

		stageInfo.StageLength = tableList[index].StageLength;

		stageInfo.E_HpAddBuff = tableList[index].E_HpAddBuff;
		stageInfo.E_AtkAddBuff = tableList[index].E_AtkAddBuff;
		stageInfo.Boss_HpAddBuff = tableList[index].Boss_HpAddBuff;
		stageInfo.Boss_AtkAddBuff = tableList[index].Boss_AtkAddBuff;
		stageInfo.Camp_HpAddBuff = tableList[index].Camp_HpAddBuff;
		stageInfo.Camp_AtkAddBuff = tableList[index].Camp_AtkAddBuff;

		return stageInfo;
	}

	/// <summary>
	/// For example, if StageNum runs 1 to 40 and then jumps to 101, asking for 25 returns the row
	/// with StageNum 25, and asking for 60 returns a copy of the row with StageNum 101.
	/// </summary>
	public StageInfo GetStageInfo(int stageNum)
	{
		// The row of that StageNum, or past a difficulty's last stage the next row (the next
		// difficulty's first); rows are stored in StageNum order. A stageNum above the last row's
		// throws ArgumentOutOfRangeException.
		int index = tableList.FindIndex(x => x.StageNum >= stageNum);
		StageInfo stageInfo = AllocateNewStageInfo(index);

		return stageInfo;
	}






	/// <summary>
	/// Calls GetStageInfo for every number from 1 up to 3099 and discards each result; a number
	/// above the last row's StageNum throws and ends the loop.
	/// </summary>
	private void DumpStageInfo()
	{
		int startStageId = 1;
		int endStageId = 3100;

		for (int findId = startStageId; findId < endStageId; findId++)
		{
			StageInfo stageInfo = GetStageInfo(findId);
		}
	}


	/// <summary>
	/// Looks up every enemy, boss and camp CharId of each row in CharTable.instance.tableList, so
	/// CharTable must already be loaded. Boss and camp ids equal to "None" are skipped, and enemy
	/// slots never hold "None" because ApplyContents drops them.
	/// </summary>
	private void VerifyChar()
	{
		for (int i = 0; i < tableList.Count; i++)
		{
			for (int j = 0; j < tableList[i].EnemySpawnInfoList.Count; j++)
			{
				int charIndex = CharTable.instance.tableList.FindIndex(x => x.CharId == tableList[i].EnemySpawnInfoList[j].E_CharId);
				if (charIndex == -1)
				{
				}
			}

			if (!tableList[i].BossSpawnInfo.Boss_CharId.Equals("None"))
			{
				int charIndex = CharTable.instance.tableList.FindIndex(x => x.CharId == tableList[i].BossSpawnInfo.Boss_CharId);
				if (charIndex == -1)
				{
				}
			}

			if (!tableList[i].CampSpawnInfo.Camp_CharId.Equals("None"))
			{
				int charIndex = CharTable.instance.tableList.FindIndex(x => x.CharId == tableList[i].CampSpawnInfo.Camp_CharId);
				if (charIndex == -1)
				{
				}
			}
		}
	}


	/// <summary>
	/// Returns the stored rows themselves, not copies, that match both chapter and difficulty, in
	/// table order; the list is empty when nothing matches.
	/// </summary>
	public List<StageInfo> GetChapterStageList(int chapter, DifficultyType type)
	{
		List<StageInfo> stageList = new List<StageInfo>();

		for (int i = 0; i < tableList.Count; i++)
		{
			if (tableList[i].Chapter == chapter)
			{
				if (tableList[i].DifficultyType == type)
				{
					stageList.Add(tableList[i]);
				}
			}
		}

		return stageList;
	}

	/// <summary>
	/// Scans the rows in order and returns the StageNum of the first match with ChapterStageNum 20.
	/// For example, chapter rows with ChapterStageNum 1 to 20 and StageNum 21 to 40 give 40. A
	/// chapter with no stage numbered 20 gives -1.
	/// </summary>
	public int GetChapterLastStageNum(int chapter, DifficultyType type)
	{
		int res = -1;
		for (int i = 0; i < tableList.Count; i++)
		{
			if (tableList[i].Chapter == chapter)
			{
				if (tableList[i].DifficultyType == type)
				{
					if (tableList[i].ChapterStageNum == 20)
					{
						res = tableList[i].StageNum;
						return res;
					}
				}
			}

		}
		return res;
	}

	/// <summary>
	/// Reads the last row only, so the result is the highest chapter only when rows are stored with
	/// chapters in ascending order; an empty table throws ArgumentOutOfRangeException.
	/// </summary>
	public int GetMaxChapter()
	{
		return tableList[tableList.Count - 1].Chapter;
	}

	/// <summary>
	/// Unlike GetStageInfo, this returns the stored instance itself, so any change a caller makes
	/// is seen by every later lookup. It finds the row the same way; null above the last row.
	/// </summary>
	public StageInfo GetStageInfoSimple(int stageNum)
	{
		return tableList.Find(x => x.StageNum >= stageNum);
	}

	/// <summary>
	/// Returns the stored row, not a copy, or null when that chapter and difficulty has no row with
	/// ChapterStageNum 1.
	/// </summary>
	public StageInfo GetStageInfoChapterFirst(int chapter, DifficultyType type)
	{
		List<StageInfo> list = GetChapterStageList(chapter, type);
		return list.Find(x => x.ChapterStageNum == 1);
	}

	/// <summary>
	/// The row is resolved as in GetStageInfoSimple, so a number in a gap maps to the next row. A
	/// stageNum above the last row gives null, and reading Chapter then throws
	/// NullReferenceException. The result is true only when the row is chapter 10 with
	/// ChapterStageNum 20.
	/// </summary>
	public bool IsLastStage(int stageNum)
	{
		bool res = false;
		StageInfo stageInfo = GetStageInfoSimple(stageNum);
		if (stageInfo.Chapter == 10 && stageInfo.ChapterStageNum == 20)
			res = true;

		return res;
	}
}
