/*
 * Loads the game's tuning constants once at start-up. The first instance registers itself in Awake
 * and starts an asynchronous bundle load; the callback decrypts the text, splits it into
 * '|'-separated rows and hands each Key and Value pair to SetValue, which parses it into the
 * matching field. Scalars are parsed as int or invariant-culture float, arrays as comma-separated
 * lists. isReady turns true only after every row was applied, so readers must wait for it; until
 * then fields hold their defaults, 0 for numbers and null for arrays.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using MEC;

/// <summary>
/// Singleton holding the game's constants and per-grade arrays (prices, cool times, caps, capsule
/// odds, ad and gift times, MP), loaded from a Key|Value table in a content bundle.
/// </summary>
public class CommonTable : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; other scripts read the constants through it.
	/// </summary>
	public static CommonTable instance;

	/// <summary>
	/// Still false when Awake returns, since the load finishes later in the coroutine callback.
	/// </summary>
	public bool isReady = false;

	/// <summary>
	/// Cell positions of the Key and Value columns, taken from the header, so the header's order
	/// rather than a fixed layout decides which cell is read; a column missing from the header
	/// leaves its index at 0.
	/// </summary>
	public int colKey = 0;
	public int colValue = 0;

	// ads and gift (seconds)
	public int AdCashGet;
	/// <summary>
	/// A field whose key is absent from the table keeps its default, 0 here, with no error.
	/// </summary>
	public int AdCashGetTime;
	public int GiftCoolTime;

	// battle limits
	public float MinCharMoveSpeed;
	public float MaxCharMoveSpeed;
	public float MaxCharAtkSpeed;
	public float MinCharAtkSpeed;
	public float MaxCharInterVal;
	public float ShieldDamageDecrease;
	public float CharTribeAdvantageDamageRate;
	public float MaxCharMp;

	// camp skills and the player's spells on characters
	public int CampPoisonDuration;
	public int CampStunDuration;
	public int InvincibleSkillDuration;
	/// <summary>
	/// Parsed as a float, unlike the whole-number durations beside it, so the table may give a
	/// fraction such as 1.5.
	/// </summary>
	public float FearSkillDuration;
	public int FearSkillEvCharHp;
	public int FearSkillNormalCharHp;
	public int FreezeSkillEvCharHp;
	public int FreezeSkillNormalCharHp;

	// speed ranges shown as very slow .. very fast (five entries each)
	public float[] MoveSpeedTypeMin;
	/// <summary>
	/// Each array's length is however many values its cell holds; nothing here checks it against
	/// five entries or the number of grades.
	/// </summary>
	public float[] MoveSpeedTypeMax;
	public float[] AtkSpeedTypeMin;
	public float[] AtkSpeedTypeMax;

	// hero growth, indexed by grade - 1
	public int[] InitCharLvUpGoldGrade;
	public int[] IncCharLvUpGold;
	public int[] CharCountEnhanceUp;
	public int[] InitCharCountEnhance;
	public int[] IncCharCountEnhance;
	public int[] CharMaxLvGrade;
	public int[] EvolveMaxLvGrade;
	public int[] TranscendMaxLvGrade1;
	public int[] TranscendMaxLvGrade2;
	public int[] TranscendMaxLvGrade3;
	public int[] CharMaxEnhanceGrade;
	public int[] CharMaxTranscendGrade;
	public int[] EnhanceUpCashGrade;
	public int[] EvolveEnhanceGrade;
	public int[] TranscendEnhanceGrade1;
	public int[] TranscendEnhanceGrade2;
	public int[] TranscendEnhanceGrade3;

	// transcend prices of one grade, indexed by the transcend step already reached
	public int[] TranscendCashGrade1;
	public int[] TranscendCashGrade2;
	public int[] TranscendCashGrade3;
	public int[] TranscendCashGrade4;
	public int[] TranscendCashGrade5;
	public int[] TranscendCashGrade6;

	// level cap raised by stage progress; StageClearMaxLvUp by difficulty (Easy, Hard, Hell)
	public int InitMaxLvUp;
	public int[] StageClearMaxLvUp;

	// capsules: hero grade odds in percent by grade, copies by grade - 1, money by capsule grade - 1
	public int[] NormalCapsuleGetCharGrade;
	public int[] RareCapsuleGetCharGrade;
	public int[] SRareCapsuleGetCharGrade;
	public int[] URareCapsuleGetCharGrade;
	public int[] StageEasyCapsuleGetCharCountGrade;
	public int[] StageHardCapsuleGetCharCountGrade;
	public int[] StageHellCapsuleGetCharCountGrade;
	public int[] MinStageEasyCapsuleGetGlod;
	public int[] MaxStageEasyCapsuleGetGlod;
	public int[] MinStageHardCapsuleGetGlod;
	public int[] MaxStageHardCapsuleGetGlod;
	public int[] MinStageHellCapsuleGetGlod;
	public int[] MaxStageHellCapsuleGetGlod;
	public int[] MinStageEasyCapsuleGetCash;
	public int[] MaxStageEasyCapsuleGetCash;
	public int[] MinStageHardCapsuleGetCash;
	public int[] MaxStageHardCapsuleGetCash;
	public int[] MinStageHellCapsuleGetCash;
	public int[] MaxStageHellCapsuleGetCash;

	// teams
	public int MaxTeamCharSlotCount;
	public int MaxDungeonTeamCount;

	// puzzle MP
	public int InitMaxMP;
	public int IncMaxMPUp;
	public int InitMaxMPUp;

	// best stage of Easy, then of Hard, that must be passed to open the next difficulty
	public int[] StageDifficultyOpen;

	// spells for gems: price steps, the chapter before which they are free, cool times (seconds)
	public int[] MeteoCash;
	public int[] InvincibleCash;
	public int[] FearCash;
	public int[] HealCash;
	public int FreeSpellChapter;
	public int MeteoCoolTime;
	public int InvincibleCoolTime;
	public int FearCoolTime;
	public int HealCoolTime;
	public int InitCampAtkCoolTime;

	// user skills' cool times (seconds)
	public int MeteoSkillCoolTime;
	public int FreezeSkillCoolTime;
	public int HealSkillCoolTime;
	public int FearSkillCoolTime;
	public int InvincibleSkillCoolTime;


	void Awake()
	{
		// The first instance loads the table and survives scene loads; later copies destroy
		// themselves.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);

			// Runs only for the instance that became the singleton; a destroyed copy never loads.
			InitTable();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// The bundle name is built once and used again inside the callback to unload the same bundle.
	/// </summary>
	void InitTable()
	{
		// The name without ".txt" is both the bundle name and the asset name.
		string bundleName = "res_data_0001.txt".Replace(".txt", string.Empty);
		// Timing.RunCoroutine starts the load and returns at once; ApplyContents runs later, when
		// the asset arrives.
		Timing.RunCoroutine(Singleton<MyAssetBundleManager>.Instance._LoadAssetBundleDB(bundleName,
			bundleName,
			1,
			(textAsset) =>
			{
				AES _aes = new AES("AES_256_KEY_PLACEHOLDER", "AES_256_IV_PLACEHOLDER");
				// The asset's text is decrypted first; ApplyContents only ever sees the plain
				// text.
				string decrypted = _aes.Decrypt(textAsset.text);
				ApplyContents(decrypted);
				// The bundle is released once its contents have been copied into the fields.
				MyAssetBundleManager.UnloadAssetBundle(bundleName, 1);
			}));
	}

	/// <summary>
	/// Row 0 is the header; every other row is one constant. A bad number throws and stops the
	/// rest of the load, so isReady stays false.
	/// </summary>
	void ApplyContents(string decrypted)
	{
		// Each entry of rows is one line whose cells are joined by '|', which is why the loop
		// splits again.
		List<string> rows = CSVReader.GetStringArray(CSVReader.SplitCsvGrid(decrypted));

		for (int i = 0; i < rows.Count; i++)
		{
			// The header must be the first row, as colKey and colValue are needed before any value
			// row is read.
			if (i == 0)
			{
				InitColumn(rows[i]);
			}
			else
			{
				string[] cells = rows[i].Split('|');
				// A row with fewer cells than the Value column throws IndexOutOfRangeException. A
				// key that appears twice is assigned twice, so the later row wins.
				SetValue(cells[colKey], cells[colValue]);
			}
		}

		// Reached only when every row parsed; an exception earlier leaves isReady false and keeps
		// the fields already set. An empty table also reaches it, with every field at its default.
		isReady = true;
	}

	void InitColumn(string col)
	{
		string[] cells = col.Split('|');

		for (int i = 0; i < cells.Length; i++)
		{
			// Header names match exactly and case-sensitively; other columns are ignored, so extra
			// columns in the table do no harm.
			switch (cells[i])
			{
				case "Key":
					colKey = i;
					break;
				case "Value":
					colValue = i;
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Array values are separated by ','. An unknown key is ignored.
	/// </summary>
	void SetValue(string key, string value)
	{
		// Keys also match exactly and case-sensitively, so a misspelled key in the table reaches
		// default and its field keeps 0 or null.
		switch (key)
		{
			// int.Parse accepts surrounding white space but throws on an empty or non-numeric
			// value, ending the load.
			case "AdCashGet": AdCashGet = int.Parse(value); break;
			case "AdCashGetTime": AdCashGetTime = int.Parse(value); break;
			case "GiftCoolTime": GiftCoolTime = int.Parse(value); break;

			// InvariantCulture makes '.' the decimal separator on every device, so "1.5" reads as
			// 1.5 even where the local culture uses a comma.
			case "MinCharMoveSpeed": MinCharMoveSpeed = float.Parse(value, CultureInfo.InvariantCulture); break;
			case "MaxCharMoveSpeed": MaxCharMoveSpeed = float.Parse(value, CultureInfo.InvariantCulture); break;
			case "MaxCharAtkSpeed": MaxCharAtkSpeed = float.Parse(value, CultureInfo.InvariantCulture); break;
			case "MinCharAtkSpeed": MinCharAtkSpeed = float.Parse(value, CultureInfo.InvariantCulture); break;
			case "MaxCharInterVal": MaxCharInterVal = float.Parse(value, CultureInfo.InvariantCulture); break;
			case "ShieldDamageDecrease": ShieldDamageDecrease = float.Parse(value, CultureInfo.InvariantCulture); break;
			case "CharTribeAdvantageDamageRate": CharTribeAdvantageDamageRate = float.Parse(value, CultureInfo.InvariantCulture); break;
			case "MaxCharMp": MaxCharMp = float.Parse(value, CultureInfo.InvariantCulture); break;

			case "CampPoisonDuration": CampPoisonDuration = int.Parse(value); break;
			case "CampStunDuration": CampStunDuration = int.Parse(value); break;
			case "InvincibleSkillDuration": InvincibleSkillDuration = int.Parse(value); break;
			case "FearSkillDuration": FearSkillDuration = float.Parse(value, CultureInfo.InvariantCulture); break;
			case "FearSkillEvCharHp": FearSkillEvCharHp = int.Parse(value); break;
			case "FearSkillNormalCharHp": FearSkillNormalCharHp = int.Parse(value); break;
			case "FreezeSkillEvCharHp": FreezeSkillEvCharHp = int.Parse(value); break;
			case "FreezeSkillNormalCharHp": FreezeSkillNormalCharHp = int.Parse(value); break;

			// Arrays go through the helpers at the end, which split on ',' before parsing.
			case "MoveSpeedTypeMin": MoveSpeedTypeMin = ParseFloatArray(value); break;
			case "MoveSpeedTypeMax": MoveSpeedTypeMax = ParseFloatArray(value); break;
			case "AtkSpeedTypeMin": AtkSpeedTypeMin = ParseFloatArray(value); break;
			case "AtkSpeedTypeMax": AtkSpeedTypeMax = ParseFloatArray(value); break;

			case "InitCharLvUpGoldGrade": InitCharLvUpGoldGrade = ParseIntArray(value); break;
			case "IncCharLvUpGold": IncCharLvUpGold = ParseIntArray(value); break;
			case "CharCountEnhanceUp": CharCountEnhanceUp = ParseIntArray(value); break;
			case "InitCharCountEnhance": InitCharCountEnhance = ParseIntArray(value); break;
			case "IncCharCountEnhance": IncCharCountEnhance = ParseIntArray(value); break;
			case "CharMaxLvGrade": CharMaxLvGrade = ParseIntArray(value); break;
			case "EvolveMaxLvGrade": EvolveMaxLvGrade = ParseIntArray(value); break;
			case "TranscendMaxLvGrade1": TranscendMaxLvGrade1 = ParseIntArray(value); break;
			case "TranscendMaxLvGrade2": TranscendMaxLvGrade2 = ParseIntArray(value); break;
			case "TranscendMaxLvGrade3": TranscendMaxLvGrade3 = ParseIntArray(value); break;
			case "CharMaxEnhanceGrade": CharMaxEnhanceGrade = ParseIntArray(value); break;
			case "CharMaxTranscendGrade": CharMaxTranscendGrade = ParseIntArray(value); break;
			case "EnhanceUpCashGrade": EnhanceUpCashGrade = ParseIntArray(value); break;
			case "EvolveEnhanceGrade": EvolveEnhanceGrade = ParseIntArray(value); break;
			case "TranscendEnhanceGrade1": TranscendEnhanceGrade1 = ParseIntArray(value); break;
			case "TranscendEnhanceGrade2": TranscendEnhanceGrade2 = ParseIntArray(value); break;
			case "TranscendEnhanceGrade3": TranscendEnhanceGrade3 = ParseIntArray(value); break;

			case "TranscendCashGrade1": TranscendCashGrade1 = ParseIntArray(value); break;
			case "TranscendCashGrade2": TranscendCashGrade2 = ParseIntArray(value); break;
			case "TranscendCashGrade3": TranscendCashGrade3 = ParseIntArray(value); break;
			case "TranscendCashGrade4": TranscendCashGrade4 = ParseIntArray(value); break;
			case "TranscendCashGrade5": TranscendCashGrade5 = ParseIntArray(value); break;
			case "TranscendCashGrade6": TranscendCashGrade6 = ParseIntArray(value); break;

			case "InitMaxLvUp": InitMaxLvUp = int.Parse(value); break;
			case "StageClearMaxLvUp": StageClearMaxLvUp = ParseIntArray(value); break;

			// The odds arrays are stored as given; nothing here checks that the percentages add up
			// to 100.
			case "NormalCapsuleGetCharGrade": NormalCapsuleGetCharGrade = ParseIntArray(value); break;
			case "RareCapsuleGetCharGrade": RareCapsuleGetCharGrade = ParseIntArray(value); break;
			case "SRareCapsuleGetCharGrade": SRareCapsuleGetCharGrade = ParseIntArray(value); break;
			case "URareCapsuleGetCharGrade": URareCapsuleGetCharGrade = ParseIntArray(value); break;
			case "StageEasyCapsuleGetCharCountGrade": StageEasyCapsuleGetCharCountGrade = ParseIntArray(value); break;
			case "StageHardCapsuleGetCharCountGrade": StageHardCapsuleGetCharCountGrade = ParseIntArray(value); break;
			case "StageHellCapsuleGetCharCountGrade": StageHellCapsuleGetCharCountGrade = ParseIntArray(value); break;
			// Min and Max arrays are kept separately; nothing here checks that a Min entry is not
			// above its Max.
			case "MinStageEasyCapsuleGetGlod": MinStageEasyCapsuleGetGlod = ParseIntArray(value); break;
			case "MaxStageEasyCapsuleGetGlod": MaxStageEasyCapsuleGetGlod = ParseIntArray(value); break;
			case "MinStageHardCapsuleGetGlod": MinStageHardCapsuleGetGlod = ParseIntArray(value); break;
			case "MaxStageHardCapsuleGetGlod": MaxStageHardCapsuleGetGlod = ParseIntArray(value); break;
			case "MinStageHellCapsuleGetGlod": MinStageHellCapsuleGetGlod = ParseIntArray(value); break;
			case "MaxStageHellCapsuleGetGlod": MaxStageHellCapsuleGetGlod = ParseIntArray(value); break;
			case "MinStageEasyCapsuleGetCash": MinStageEasyCapsuleGetCash = ParseIntArray(value); break;
			case "MaxStageEasyCapsuleGetCash": MaxStageEasyCapsuleGetCash = ParseIntArray(value); break;
			case "MinStageHardCapsuleGetCash": MinStageHardCapsuleGetCash = ParseIntArray(value); break;
			case "MaxStageHardCapsuleGetCash": MaxStageHardCapsuleGetCash = ParseIntArray(value); break;
			case "MinStageHellCapsuleGetCash": MinStageHellCapsuleGetCash = ParseIntArray(value); break;
			case "MaxStageHellCapsuleGetCash": MaxStageHellCapsuleGetCash = ParseIntArray(value); break;

			case "MaxTeamCharSlotCount": MaxTeamCharSlotCount = int.Parse(value); break;
			case "MaxDungeonTeamCount": MaxDungeonTeamCount = int.Parse(value); break;

			case "InitMaxMP": InitMaxMP = int.Parse(value); break;
			case "IncMaxMPUp": IncMaxMPUp = int.Parse(value); break;
			case "InitMaxMPUp": InitMaxMPUp = int.Parse(value); break;

			case "StageDifficultyOpen": StageDifficultyOpen = ParseIntArray(value); break;

			case "MeteoCash": MeteoCash = ParseIntArray(value); break;
			case "InvincibleCash": InvincibleCash = ParseIntArray(value); break;
			case "FearCash": FearCash = ParseIntArray(value); break;
			case "HealCash": HealCash = ParseIntArray(value); break;
			case "FreeSpellChapter": FreeSpellChapter = int.Parse(value); break;
			case "MeteoCoolTime": MeteoCoolTime = int.Parse(value); break;
			case "InvincibleCoolTime": InvincibleCoolTime = int.Parse(value); break;
			case "FearCoolTime": FearCoolTime = int.Parse(value); break;
			case "HealCoolTime": HealCoolTime = int.Parse(value); break;
			case "InitCampAtkCoolTime": InitCampAtkCoolTime = int.Parse(value); break;

			case "MeteoSkillCoolTime": MeteoSkillCoolTime = int.Parse(value); break;
			case "FreezeSkillCoolTime": FreezeSkillCoolTime = int.Parse(value); break;
			case "HealSkillCoolTime": HealSkillCoolTime = int.Parse(value); break;
			case "FearSkillCoolTime": FearSkillCoolTime = int.Parse(value); break;
			case "InvincibleSkillCoolTime": InvincibleSkillCoolTime = int.Parse(value); break;

			default:
				break;
		}
	}

	int[] ParseIntArray(string value)
	{
		// Splits on ',' and parses each piece: "100,250,400" gives {100, 250, 400}. A trailing or
		// doubled comma leaves an empty piece, and int.Parse throws on it.
		return Array.ConvertAll(value.Split(','), int.Parse);
	}

	float[] ParseFloatArray(string value)
	{
		// Same as ParseIntArray but with invariant-culture floats: "0.5,1,1.5" gives {0.5f, 1f,
		// 1.5f}, and ',' only ever separates list items, never decimals.
		return Array.ConvertAll(value.Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
	}
}
