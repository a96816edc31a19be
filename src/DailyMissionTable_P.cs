/*
 * Loads the encrypted daily mission table once at startup into a list kept in row order and a
 * dictionary keyed by mission id text. Awake keeps one persistent instance and starts an
 * asynchronous asset-bundle load. The callback decrypts the text and hands it to ApplyContents.
 * ApplyContents maps header names to column indices through InitColumn and builds one
 * DailyMissionInfo_P for each later row.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;

public class DailyMissionTable_P : MonoBehaviour
{
	public static DailyMissionTable_P instance;
	
	public bool isReady = false;
	
	/// <summary>
	/// Both collections are filled together, one entry per data row, and this code never clears
	/// them.
	/// </summary>
	public List<DailyMissionInfo_P> deilyMissionList = new List<DailyMissionInfo_P>();
	/// <summary>
	/// Keyed by the raw MissionId cell text, so "7" and "07" are different keys.
	/// </summary>
	public Dictionary<string, DailyMissionInfo_P> deilyMissionDict = new Dictionary<string, DailyMissionInfo_P>();
	
	/// <summary>
	/// Column indices are set from the header row; a header missing from the data leaves its index
	/// at 0, the first column.
	/// </summary>
	public int colMissionId = 0;
	public int colSortOrder = 0;
	public int colOpenType = 0;
	public int colOpenValue = 0;
	public int colMissionType = 0;
	public int colMissionClearValue = 0;
	public int colRewardType1 = 0;
	public int colRewardType2 = 0;
	public int colRewardType3 = 0;
	public int colRewardValue1 = 0;
	public int colRewardValue2 = 0;
	public int colRewardValue3 = 0;
	

	private StringBuilder _sb;
	
	
	private void Awake()
	{
		if(instance == null)
		{
			instance = this;
			GameObject.DontDestroyOnLoad (gameObject);
			
			InitTable ();
		}
		else
			GameObject.Destroy (gameObject);
	}
	
	/// <summary>
	/// Loading finishes later inside the callback, and both collections stay empty until then.
	/// </summary>
	void InitTable()
	{

		_sb = new StringBuilder ();
		_sb.Length = 0;
		
		string bundleName = "res_data_0106.txt".Replace (".txt", string.Empty);
		
		//load DB bundle
		MEC.Timing.RunCoroutine(Singleton<MyAssetBundleManager>.Instance._LoadAssetBundleDB( bundleName, 
		                                                                           bundleName, 
		                                                                           1, 
		                                                                           (textAsset) => 
		               {
			AES _aes = new AES("AES_256_KEY_PLACEHOLDER", "AES_256_IV_PLACEHOLDER");
			string decrypted = _aes.Decrypt(textAsset.text);
			ApplyContents(decrypted);
			// The bundle is unloaded only after its contents are parsed.
			MyAssetBundleManager.UnloadAssetBundle(bundleName, 1);
		}));		
		
	}
	
	void ApplyContents(string decrypted)
	{
		//ApplyContents
		List<string> dataListFromString = CSVReader.GetStringArray(CSVReader.SplitCsvGrid(decrypted));
		// Row 0 is the header and must come first. Each later row is split on '|'; an unparsable
		// number or unknown enum name throws and stops the rest of the table from loading.
		for (int x = 0; x < dataListFromString.Count; x++) {
			
			if (x == 0) {
				string colStr = dataListFromString [x];
				InitColumn (colStr);
			} else {
				string[] cells = dataListFromString[x].Split('|');
				
				DailyMissionInfo_P info = new DailyMissionInfo_P();
				info.MissionId = int.Parse(cells[colMissionId]);
				info.SortOrder = int.Parse(cells[colSortOrder]);
				info.OpenType = (OpenType)Enum.Parse(typeof(OpenType), cells[colOpenType]);
				info.MissionType = (MissionType)Enum.Parse(typeof(MissionType), cells[colMissionType]);
				info.MissionClearValue = int.Parse(cells[colMissionClearValue]);
				// Every mission gets exactly three rewards, one for each reward column pair, in
				// the order 1, 2, 3.
				info.RewardList = new List<RewardListItem> ();
				
				RewardListItem rewardListItem1 = new RewardListItem ();
				rewardListItem1.RewardType = (RewardType)Enum.Parse (typeof(RewardType), cells [colRewardType1]);
				rewardListItem1.RewardValue = int.Parse (cells [colRewardValue1]);
				info.RewardList.Add (rewardListItem1);
				
				RewardListItem rewardListItem2 = new RewardListItem ();
				rewardListItem2.RewardType = (RewardType)Enum.Parse (typeof(RewardType), cells [colRewardType2]);
				rewardListItem2.RewardValue = int.Parse (cells [colRewardValue2]);
				info.RewardList.Add (rewardListItem2);

				RewardListItem rewardListItem3 = new RewardListItem ();
				rewardListItem3.RewardType = (RewardType)Enum.Parse (typeof(RewardType), cells [colRewardType3]);
				rewardListItem3.RewardValue = int.Parse (cells [colRewardValue3]);
				info.RewardList.Add (rewardListItem3);

				
				// Dictionary.Add throws on a repeated MissionId. Because it runs before the list
				// add, that row reaches neither collection.
				deilyMissionDict.Add(cells[colMissionId], info);
				deilyMissionList.Add(info);
			}
		}
	}		
	

	/// <summary>
	/// Maps each known header name to its position and ignores the rest. Example: the header
	/// "SortOrder|MissionId" gives colSortOrder 0 and colMissionId 1.
	/// </summary>
	void InitColumn(string col)
	{
		string[] cells = col.Split('|');
		for (int i = 0; i < cells.Length; i++) {
			switch (cells[i]) {
			case "MissionId":
				colMissionId = i;
				break;
			case "SortOrder":
				colSortOrder = i;
				break;
			case "OpenType":
				colOpenType = i;
				break;
			case "OpenValue":
				colOpenValue = i;
				break;
			case "MissionType":
				colMissionType = i;
				break;
			case "MissionClearValue":
				colMissionClearValue = i;
				break;
			case "RewardType1":
				colRewardType1 = i;
				break;
			case "RewardType2":
				colRewardType2 = i;
				break;
			case "RewardType3":
				colRewardType3 = i;
				break;
			case "RewardValue1":
				colRewardValue1 = i;
				break;
			case "RewardValue2":
				colRewardValue2 = i;
				break;
			case "RewardValue3":
				colRewardValue3 = i;
				break;
			default:
				break;
			}
		}
	}		
	

}
