using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using MEC;

/// <summary>
/// Singleton holding every character row (heroes, their "Ev_" evolved forms, enemies, bosses and
/// camps), loaded from a content bundle; it survives scene loads.
/// </summary>
public class CharTable : MonoBehaviour
{
	public static CharTable instance;

	public bool isReady = false;

	/// <summary>
	/// Table order. The hero screen lists the first rows, so the plain heroes come first.
	/// </summary>
	public List<CharInfo> tableList;

	public int colCharId;
	public int colGrade;
	public int colChapter;
	public int colCharType;
	public int colTribe;
	public int colCharSize;
	public int colIsBoss;
	public int colIsCamp;
	public int colIsEvolve;
	public int colIsReverse;
	public int colPopulation;
	public int colMP;
	public int colAtk;
	public int colHp;
	public int colAtkSpeed;
	public int colAtkDelay;
	public int colAtkRange;
	public int colDamageRange;
	public int colAtkCount;
	public int colAtkType;
	public int colAtkRangeType;
	public int colAtkPosType;
	public int colAtkHitEffType;
	public int colHasBullet;
	public int colBulletType;
	public int colBulletRangeType;
	public int colBulletRange;
	public int colBulletMoveSpeed;
	public int colSpecialSkillType;

	public int colAbilityBuffType1;
	public int colAbilityBuffTarget1;
	public int colAbilityBuffValue1;
	public int colAbilityBuffType2;
	public int colAbilityBuffTarget2;
	public int colAbilityBuffValue2;

	public int colTranscendBuffType1;
	public int colTranscendBuffTarget1;
	public int colTranscendBuffValue1;
	public int colTranscendBuffType2;
	public int colTranscendBuffTarget2;
	public int colTranscendBuffValue2;
	public int colTranscendBuffType3;
	public int colTranscendBuffTarget3;
	public int colTranscendBuffValue3;

	private StringBuilder _sb = new StringBuilder();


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
		tableList = new List<CharInfo>();

		// The name without ".txt" is both the bundle name and the asset name.
		string bundleName = "res_data_0002.txt".Replace(".txt", string.Empty);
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

				CharInfo info = new CharInfo();
				info.CharId = cells[colCharId];
				info.Grade = int.Parse(cells[colGrade]);
				info.Chapter = int.Parse(cells[colChapter]);
				info.CharType = (CharType)Enum.Parse(typeof(CharType), cells[colCharType]);
				info.Tribe = (Tribe)Enum.Parse(typeof(Tribe), cells[colTribe]);
				info.CharSize = (CharSize)Enum.Parse(typeof(CharSize), cells[colCharSize]);
				info.IsBoss = bool.Parse(cells[colIsBoss]);
				info.IsCamp = bool.Parse(cells[colIsCamp]);
				info.IsEvolve = bool.Parse(cells[colIsEvolve]);
				info.IsReverse = bool.Parse(cells[colIsReverse]);
				info.Population = int.Parse(cells[colPopulation]);
				info.MP = int.Parse(cells[colMP]);
				info.Atk = double.Parse(cells[colAtk], CultureInfo.InvariantCulture);
				info.Hp = double.Parse(cells[colHp], CultureInfo.InvariantCulture);
				info.AtkSpeed = float.Parse(cells[colAtkSpeed], CultureInfo.InvariantCulture);
				info.AtkDelay = float.Parse(cells[colAtkDelay], CultureInfo.InvariantCulture);
				info.AtkRange = float.Parse(cells[colAtkRange], CultureInfo.InvariantCulture);
				info.DamageRange = float.Parse(cells[colDamageRange], CultureInfo.InvariantCulture);
				info.AtkCount = int.Parse(cells[colAtkCount]);
				info.AtkType = (AtkType)Enum.Parse(typeof(AtkType), cells[colAtkType]);
				info.AtkRangeType = (AtkRangeType)Enum.Parse(typeof(AtkRangeType), cells[colAtkRangeType]);
				info.AtkPosType = (AtkPosType)Enum.Parse(typeof(AtkPosType), cells[colAtkPosType]);
				info.AtkHitEffType = (HitEffType)Enum.Parse(typeof(HitEffType), cells[colAtkHitEffType]);
				info.HasBullet = bool.Parse(cells[colHasBullet]);
				info.BulletType = (BulletType)Enum.Parse(typeof(BulletType), cells[colBulletType]);
				info.BulletRangeType = (BulletRangeType)Enum.Parse(typeof(BulletRangeType), cells[colBulletRangeType]);
				info.BulletRange = float.Parse(cells[colBulletRange], CultureInfo.InvariantCulture);
				info.BulletMoveSpeed = float.Parse(cells[colBulletMoveSpeed], CultureInfo.InvariantCulture);
				info.SpecialSkillType = (SpecialSkillType)Enum.Parse(typeof(SpecialSkillType), cells[colSpecialSkillType]);

				// A buff type of "None" marks an unused ability slot; its target and value are not
				// parsed and it leaves no entry.
				info.AbilityBuffInfoList = new List<BuffInfo>();
				AddBuffInfo(info.AbilityBuffInfoList, cells[colAbilityBuffType1], cells[colAbilityBuffTarget1], cells[colAbilityBuffValue1]);
				AddBuffInfo(info.AbilityBuffInfoList, cells[colAbilityBuffType2], cells[colAbilityBuffTarget2], cells[colAbilityBuffValue2]);

				// Every row gets one entry per transcend step (1 to 3), empty when its type is
				// "None", so a step index is always valid.
				info.TranscendBuffInfoList = new List<TranscendBuffInfo>();
				info.TranscendBuffInfoList.Add(NewTranscendBuffInfo(cells[colTranscendBuffType1], cells[colTranscendBuffTarget1], cells[colTranscendBuffValue1]));
				info.TranscendBuffInfoList.Add(NewTranscendBuffInfo(cells[colTranscendBuffType2], cells[colTranscendBuffTarget2], cells[colTranscendBuffValue2]));
				info.TranscendBuffInfoList.Add(NewTranscendBuffInfo(cells[colTranscendBuffType3], cells[colTranscendBuffTarget3], cells[colTranscendBuffValue3]));

				tableList.Add(info);
			}
		}

		isReady = true;
	}

	void AddBuffInfo(List<BuffInfo> list, string type, string target, string value)
	{
		if (type == "None")
			return;

		BuffInfo buffInfo = new BuffInfo();
		buffInfo.BuffType = (BuffType)Enum.Parse(typeof(BuffType), type);
		buffInfo.BuffTarget = (TargetType)Enum.Parse(typeof(TargetType), target);
		buffInfo.BuffValue = double.Parse(value, CultureInfo.InvariantCulture);
		list.Add(buffInfo);
	}

	TranscendBuffInfo NewTranscendBuffInfo(string type, string target, string value)
	{
		TranscendBuffInfo transcendBuffInfo = new TranscendBuffInfo();
		transcendBuffInfo.BuffInfoList = new List<BuffInfo>();
		AddBuffInfo(transcendBuffInfo.BuffInfoList, type, target, value);
		return transcendBuffInfo;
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
				case "Grade": colGrade = i; break;
				case "Chapter": colChapter = i; break;
				case "CharType": colCharType = i; break;
				case "Tribe": colTribe = i; break;
				case "CharSize": colCharSize = i; break;
				case "IsBoss": colIsBoss = i; break;
				case "IsCamp": colIsCamp = i; break;
				case "IsEvolve": colIsEvolve = i; break;
				case "IsReverse": colIsReverse = i; break;
				case "Population": colPopulation = i; break;
				case "MP": colMP = i; break;
				case "Atk": colAtk = i; break;
				case "Hp": colHp = i; break;
				case "AtkSpeed": colAtkSpeed = i; break;
				case "AtkDelay": colAtkDelay = i; break;
				case "AtkRange": colAtkRange = i; break;
				case "DamageRange": colDamageRange = i; break;
				case "AtkCount": colAtkCount = i; break;
				case "AtkType": colAtkType = i; break;
				case "AtkRangeType": colAtkRangeType = i; break;
				case "AtkPosType": colAtkPosType = i; break;
				case "AtkHitEffType": colAtkHitEffType = i; break;
				case "HasBullet": colHasBullet = i; break;
				case "BulletType": colBulletType = i; break;
				case "BulletRangeType": colBulletRangeType = i; break;
				case "BulletRange": colBulletRange = i; break;
				case "BulletMoveSpeed": colBulletMoveSpeed = i; break;
				case "SpecialSkillType": colSpecialSkillType = i; break;

				case "AbilityBuffType1": colAbilityBuffType1 = i; break;
				case "AbilityBuffTarget1": colAbilityBuffTarget1 = i; break;
				case "AbilityBuffValue1": colAbilityBuffValue1 = i; break;
				case "AbilityBuffType2": colAbilityBuffType2 = i; break;
				case "AbilityBuffTarget2": colAbilityBuffTarget2 = i; break;
				case "AbilityBuffValue2": colAbilityBuffValue2 = i; break;

				case "TranscendBuffType1": colTranscendBuffType1 = i; break;
				case "TranscendBuffTarget1": colTranscendBuffTarget1 = i; break;
				case "TranscendBuffValue1": colTranscendBuffValue1 = i; break;
				case "TranscendBuffType2": colTranscendBuffType2 = i; break;
				case "TranscendBuffTarget2": colTranscendBuffTarget2 = i; break;
				case "TranscendBuffValue2": colTranscendBuffValue2 = i; break;
				case "TranscendBuffType3": colTranscendBuffType3 = i; break;
				case "TranscendBuffTarget3": colTranscendBuffTarget3 = i; break;
				case "TranscendBuffValue3": colTranscendBuffValue3 = i; break;

				default:
					break;
			}
		}
	}

	/// <summary>
	/// Returns default(CharInfo), with a null CharId and null lists, when no row has this id.
	/// </summary>
	public CharInfo GetCharInfo(string charId)
	{
		return tableList.Find(x => x.CharId == charId);
	}

	/// <summary>
	/// The plain heroes of one grade: rows with a chapter, not evolved forms.
	/// </summary>
	public List<CharInfo> GetCharListFromGrade(int grade)
	{
		return tableList.FindAll(x => x.Chapter > 0 && !x.IsEvolve && x.Grade == grade);
	}

	/// <summary>
	/// The plain heroes that the chapter brings in.
	/// </summary>
	public List<CharInfo> GetCharListFromChapter(int chapter)
	{
		return tableList.FindAll(x => x.Chapter > 0 && !x.IsEvolve && x.Chapter == chapter);
	}

	/// <summary>
	/// The plain heroes brought in by this chapter or an earlier one.
	/// </summary>
	public List<CharInfo> GetCharListFromBelowChapter(int chapter)
	{
		return tableList.FindAll(x => x.Chapter > 0 && !x.IsEvolve && x.Chapter <= chapter);
	}

	/// <summary>
	/// One line for an evolve or transcend buff, e.g. "Ally Atk +10%": the target and the stat
	/// name come from the localisation sheets.
	/// </summary>
	public string GetCharAbilityString(BuffInfo buffInfo)
	{
		string text = _sb.AppendFormat(Language.Get("UNIT_INFO_LBL_AbilityBuff", "UIUnit"),
			Language.Get("UNIT_INFO_LBL_Target_" + buffInfo.BuffTarget.ToString(), "UIUnit"),
			Language.Get(buffInfo.BuffType.ToString(), "Stat"),
			(double)buffInfo.BuffValue).ToString();
		_sb.Length = 0;
		return text;
	}
}
