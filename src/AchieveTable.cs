/*
 * Loads the encrypted achievement table once at startup and answers lookups by group and
 * sub-index. Awake keeps a single persistent instance and starts an asynchronous asset-bundle
 * load. Its callback decrypts the text and passes it to ApplyContents. ApplyContents reads the
 * header row through InitColumn to learn the column positions, then turns each data row into an
 * AchieveInfo filed under its AchieveGroup. isReady becomes true only after every row is parsed,
 * so the getters should wait for it; LoadTable and LoadTableAsync read the same format from
 * Resources instead.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System;

public class AchieveTable : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; any later copy destroys its own GameObject, so the table loads once
	/// per run.
	/// </summary>
	public static AchieveTable instance;

	public bool isReady = false;

	/// <summary>
	/// Holds one AchieveGroup per distinct Group value, in the order each group first appears in
	/// the data.
	/// </summary>
	public List<AchieveGroup> tableList;
	//existing one that already exists
	List<string> prevAchieveList;
	
	
	//columns
	public int colAchieveId = 0;
	/// <summary>
	/// Column indices are filled from the header row by InitColumn; a header name missing from the
	/// data leaves its index at 0, so that field reads the first column.
	/// </summary>
	public int colGroup = 0;
	public int colSubIndex;
	public int colIconId = 0;
	public int colAchieveType = 0;
	public int colAchieveClearValue = 0;
	public int colRewardType = 0;
	public int colRewardValue = 0;
	public int colGooglePlayAchieveId = 0;
	public int colGameCenterAchieveId = 0;
	

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
			GameObject.DontDestroyOnLoad(gameObject);
			InitTable();
		}
		else
			GameObject.Destroy(gameObject);
	}

	/// <summary>
	/// Replaces tableList with an empty list before loading. The rows arrive later, inside the
	/// callback, so isReady is still false when this returns.
	/// </summary>
	void InitTable()
	{
		tableList = new List<AchieveGroup> ();
		
		string bundleName = "res_data_0023.txt".Replace(".txt", string.Empty);
		
		//load DB bundle
		MEC.Timing.RunCoroutine(Singleton<MyAssetBundleManager>.Instance._LoadAssetBundleDB(bundleName,
		                                                                           bundleName,
		                                                                 1,
		                                                                           (textAsset) =>
		               {
			AES _aes = new AES("AES_256_KEY_PLACEHOLDER", "AES_256_IV_PLACEHOLDER");
			string decrypted = _aes.Decrypt(textAsset.text);
			ApplyContents(decrypted);
			// The bundle is unloaded only after its text has been decrypted and parsed.
			MyAssetBundleManager.UnloadAssetBundle(bundleName, 1);
		}));
	}

	/// <summary>
	/// Synchronous variant that reads from the db folder under Resources. It appends to tableList
	/// without resetting it.
	/// </summary>
	void LoadTable(string dbName)
	{
		string filePath = "db/" + dbName.Replace(".txt", string.Empty);
		TextAsset textData = Resources.Load(filePath) as TextAsset;
		
		AES _aes = new AES("AES_256_KEY_PLACEHOLDER", "AES_256_IV_PLACEHOLDER");
		string decrypted = _aes.Decrypt(textData.text);
		ApplyContents(decrypted);			
	}
	
	IEnumerator LoadTableAsync(string dbName)
	{
		// Unlike LoadTable, no db/ prefix is added, so dbName must hold the full path under
		// Resources.
		string filePath = dbName.Replace(".txt", string.Empty);
		ResourceRequest request = Resources.LoadAsync(filePath);
		
		// Waits for the asynchronous load to finish before the asset is read.
		yield return request;
		
		TextAsset textData = request.asset as TextAsset;
		AES _aes = new AES("AES_256_KEY_PLACEHOLDER", "AES_256_IV_PLACEHOLDER");
		string decrypted = _aes.Decrypt(textData.text);
		ApplyContents(decrypted);
		
		yield return null;
	}

        /// <summary>
        /// Row 0 must be the header, because the column indices it sets are used for every later
        /// row. Rows are appended to tableList, which must already exist. Any unparsable number or
        /// enum name throws, which stops parsing and leaves isReady false.
        /// </summary>
        void ApplyContents(string decrypted)
        {
            List<string> dataListFromString = CSVReader.GetStringArray(CSVReader.SplitCsvGrid(decrypted));
            for (int x = 0; x < dataListFromString.Count; x++) {

                if (x == 0) {
                    string colStr = dataListFromString [x];
                    InitColumn (colStr);
                } else {
                    string[] cells = dataListFromString[x].Split('|');

                    // A group is created the first time its Group value appears, and its
                    // AchieveType comes from that first row. Example: rows with Group 3 and
                    // SubIndex 1 and 2 yield one group whose AchieveInfoList holds both rows.
                    if(tableList.FindIndex(g => g.Group == int.Parse(cells[colGroup])) == -1) {
                        AchieveGroup addGroup = new AchieveGroup();
                        addGroup.Group = int.Parse (cells [colGroup]);
                        addGroup.AchieveType = (AchieveType)Enum.Parse (typeof(AchieveType), cells [colAchieveType]);
                        addGroup.AchieveInfoList = new List<AchieveInfo> ();
                        addGroup.PlatformAchieveInfoList = new List<AchieveInfo> ();
                        tableList.Add(addGroup);
                    }
										
                    AchieveGroup group = tableList.Find(g => g.Group == int.Parse(cells[colGroup]));
                    AchieveInfo info = new AchieveInfo();

                    info.AchieveId = int.Parse(cells[colAchieveId]);
                    info.Group = int.Parse(cells[colGroup]);
					info.SubIndex = int.Parse(cells[colSubIndex]);
                    info.IconId = int.Parse(cells[colIconId]);
                    info.AchieveType = (AchieveType)Enum.Parse(typeof(AchieveType), cells[colAchieveType]);
                    // InvariantCulture keeps '.' as the decimal separator on every device locale,
                    // so 1.5 parses as one and a half.
                    info.AchieveClearValue = double.Parse(cells[colAchieveClearValue], CultureInfo.InvariantCulture);
                    info.RewardType = (RewardType)Enum.Parse(typeof(RewardType), cells[colRewardType]);
                    info.RewardValue = int.Parse(cells[colRewardValue]);
                    info.GooglePlayAchieveId = cells[colGooglePlayAchieveId];
                    info.GameCenterAchieveId = cells[colGameCenterAchieveId];

                    group.AchieveInfoList.Add(info);
                    // Only rows whose Google Play id is not "None" also go into
                    // PlatformAchieveInfoList; every row goes into AchieveInfoList.
                    if(!info.GooglePlayAchieveId.Equals((CodeStage.AntiCheat.ObscuredTypes.ObscuredString)"None")) {
                        group.PlatformAchieveInfoList.Add(info);
                    }

			}
		}
		isReady = true;
	}	
	
		/// <summary>
		/// Maps each known header name to its position and ignores unknown names. Example: the
		/// header "Group|AchieveId" sets colGroup = 0 and colAchieveId = 1.
		/// </summary>
		void InitColumn(string col)
		{
			string[] cells = col.Split('|');
			for (int i = 0; i < cells.Length; i++) {
				switch (cells[i]) {
				case "AchieveId":
					colAchieveId = i;
					break;
				case "Group":
					colGroup = i;
					break;
				case "SubIndex":
					colSubIndex = i;
					break;
				case "IconId":
					colIconId = i;
					break;
				case "AchieveType":
					colAchieveType = i;
					break;
				case "AchieveClearValue":
					colAchieveClearValue = i;
					break;
				case "RewardType":
					colRewardType = i;
					break;
				case "RewardValue":
					colRewardValue = i;
					break;
				case "GooglePlayAchieveId":
					colGooglePlayAchieveId = i;
					break;
				case "GameCenterAchieveId":
					colGameCenterAchieveId = i;
					break;
				default:
					break;
				}
			}
		}

	/// <summary>
	/// An unknown group or subIndex makes FindIndex return -1, and the list indexer then throws.
	/// </summary>
	public int GetAchieveId(int group, int subIndex)
	{
		var index = tableList.FindIndex(x => x.Group == group);
		var achieveIndex = tableList[index].AchieveInfoList.FindIndex(x => x.SubIndex == subIndex);
		return tableList[index].AchieveInfoList[achieveIndex].AchieveId;
	}

	public AchieveInfo GetAchieveInfo(int group, int subIndex)
	{
		var index = tableList.FindIndex(x => x.Group == group);
		// An unknown group throws here; an unknown subIndex makes Find return the default
		// AchieveInfo value.
		return tableList[index].AchieveInfoList.Find(x => x.SubIndex == subIndex);
	}
	
	public int GetIndexWithGroup(int group)
	{
		// Integer division runs before the cast, so the quotient is already whole; for example,
		// 30005 gives 3.
		double i = System.Math.Truncate((double)(group / 10000));
		return (int)i;
	}

	public int GetGroupLength(int group)
	{
		int groupCount = tableList.Find(x => x.Group == group).AchieveInfoList.Count;
		return groupCount;
	}

	public List<AchieveInfo> GetGroup(int group)
	{
		return tableList.Find(x => x.Group == group).AchieveInfoList;
	}
}
