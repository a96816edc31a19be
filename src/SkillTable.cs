using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using MEC;

/// <summary>
/// Singleton holding each character's skill, keyed by the animation id (an evolved hero shares
/// the skill of its plain id), loaded from a content bundle; it survives scene loads.
/// </summary>
public class SkillTable : MonoBehaviour
{
	public static SkillTable instance;

	public bool isReady = false;

	public List<SkillInfo> tableList;

	public int colCharId;
	public int colCoolTime;
	public int colAtkRange;
	public int colTriggerRate;
	public int colAtkPosType;
	public int colHasBullet;
	public int colBulletType;
	public int colBulletMoveSpeed;
	public int colAtkCount;
	public int colBulletAtkCount;

	// up to three skill items a row; columns ending in 1, 2 and 3
	public int[] colHitDir = new int[3];
	public int[] colSkillType = new int[3];
	public int[] colSkillAtkType = new int[3];
	public int[] colSkillDuration = new int[3];
	public int[] colSkillRate = new int[3];
	public int[] colSkillTarget = new int[3];
	public int[] colSkillValue = new int[3];
	public int[] colSkillEff = new int[3];
	public int[] colRangeType = new int[3];
	public int[] colRange = new int[3];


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
		tableList = new List<SkillInfo>();

		// The name without ".txt" is both the bundle name and the asset name.
		string bundleName = "res_data_0003.txt".Replace(".txt", string.Empty);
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
	/// Row 0 is the header. A bad number, bool or enum name throws and stops the rest of the load,
	/// so isReady stays false.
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

				SkillInfo info = new SkillInfo();
				info.CharId = cells[colCharId];
				info.CoolTime = float.Parse(cells[colCoolTime], CultureInfo.InvariantCulture);
				info.AtkRange = float.Parse(cells[colAtkRange], CultureInfo.InvariantCulture);
				info.TriggerRate = float.Parse(cells[colTriggerRate], CultureInfo.InvariantCulture);
				info.AtkPosType = (AtkPosType)Enum.Parse(typeof(AtkPosType), cells[colAtkPosType]);
				info.HasBullet = bool.Parse(cells[colHasBullet]);
				info.BulletType = (BulletType)Enum.Parse(typeof(BulletType), cells[colBulletType]);
				info.BulletMoveSpeed = float.Parse(cells[colBulletMoveSpeed], CultureInfo.InvariantCulture);
				info.AtkCount = int.Parse(cells[colAtkCount]);
				info.BulletAtkCount = int.Parse(cells[colBulletAtkCount]);

				// A SkillType of "None" marks an unused item; its other cells are not parsed and
				// it leaves no entry.
				info.SkillItemList = new List<SkillItem>();
				for (int j = 0; j < colSkillType.Length; j++)
				{
					if (cells[colSkillType[j]] == "None")
						continue;

					SkillItem item = new SkillItem();
					item.HitDir = (HitDir)Enum.Parse(typeof(HitDir), cells[colHitDir[j]]);
					item.SkillType = (SkillType)Enum.Parse(typeof(SkillType), cells[colSkillType[j]]);
					item.SkillAtkType = (AtkType)Enum.Parse(typeof(AtkType), cells[colSkillAtkType[j]]);
					item.SkillDuration = float.Parse(cells[colSkillDuration[j]], CultureInfo.InvariantCulture);
					item.SkillRate = float.Parse(cells[colSkillRate[j]], CultureInfo.InvariantCulture);
					item.SkillTarget = (TargetType)Enum.Parse(typeof(TargetType), cells[colSkillTarget[j]]);
					item.SkillValue = double.Parse(cells[colSkillValue[j]], CultureInfo.InvariantCulture);
					item.SkillEff = cells[colSkillEff[j]];
					item.RangeType = (AtkRangeType)Enum.Parse(typeof(AtkRangeType), cells[colRangeType[j]]);
					item.Range = float.Parse(cells[colRange[j]], CultureInfo.InvariantCulture);
					info.SkillItemList.Add(item);
				}

				tableList.Add(info);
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
				case "CharId": colCharId = i; break;
				case "CoolTime": colCoolTime = i; break;
				case "AtkRange": colAtkRange = i; break;
				case "TriggerRate": colTriggerRate = i; break;
				case "AtkPosType": colAtkPosType = i; break;
				case "HasBullet": colHasBullet = i; break;
				case "BulletType": colBulletType = i; break;
				case "BulletMoveSpeed": colBulletMoveSpeed = i; break;
				case "AtkCount": colAtkCount = i; break;
				case "BulletAtkCount": colBulletAtkCount = i; break;

				case "HitDir1": colHitDir[0] = i; break;
				case "SkillType1": colSkillType[0] = i; break;
				case "SkillAtkType1": colSkillAtkType[0] = i; break;
				case "SkillDuration1": colSkillDuration[0] = i; break;
				case "SkillRate1": colSkillRate[0] = i; break;
				case "SkillTarget1": colSkillTarget[0] = i; break;
				case "SkillValue1": colSkillValue[0] = i; break;
				case "SkillEff1": colSkillEff[0] = i; break;
				case "RangeType1": colRangeType[0] = i; break;
				case "Range1": colRange[0] = i; break;

				case "HitDir2": colHitDir[1] = i; break;
				case "SkillType2": colSkillType[1] = i; break;
				case "SkillAtkType2": colSkillAtkType[1] = i; break;
				case "SkillDuration2": colSkillDuration[1] = i; break;
				case "SkillRate2": colSkillRate[1] = i; break;
				case "SkillTarget2": colSkillTarget[1] = i; break;
				case "SkillValue2": colSkillValue[1] = i; break;
				case "SkillEff2": colSkillEff[1] = i; break;
				case "RangeType2": colRangeType[1] = i; break;
				case "Range2": colRange[1] = i; break;

				case "HitDir3": colHitDir[2] = i; break;
				case "SkillType3": colSkillType[2] = i; break;
				case "SkillAtkType3": colSkillAtkType[2] = i; break;
				case "SkillDuration3": colSkillDuration[2] = i; break;
				case "SkillRate3": colSkillRate[2] = i; break;
				case "SkillTarget3": colSkillTarget[2] = i; break;
				case "SkillValue3": colSkillValue[2] = i; break;
				case "SkillEff3": colSkillEff[2] = i; break;
				case "RangeType3": colRangeType[2] = i; break;
				case "Range3": colRange[2] = i; break;

				default:
					break;
			}
		}
	}

	/// <summary>
	/// Hands out a copy with its own SkillItemList, so a caller may change it freely. With no row
	/// for the id the skill is empty (an empty list, never null).
	/// </summary>
	public void GetSkillInfo(string animCharId, out SkillInfo skillInfo)
	{
		int index = tableList.FindIndex(x => x.CharId == animCharId);
		if (index == -1)
		{
			skillInfo = new SkillInfo();
			skillInfo.CharId = animCharId;
			skillInfo.SkillItemList = new List<SkillItem>();
			return;
		}

		skillInfo = tableList[index];
		skillInfo.SkillItemList = new List<SkillItem>(tableList[index].SkillItemList);
	}
}
