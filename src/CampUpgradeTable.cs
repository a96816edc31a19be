/*
 * Loads an encrypted upgrade table once at startup and turns camp upgrade progress into stat
 * changes. The first instance to Awake becomes the shared instance, survives scene loads and
 * starts an asynchronous asset-bundle load. The load callback decrypts the text, reads the header
 * row into column indexes, then fills campUpgradeList and campUpgradeDict with one entry per data
 * row. The stat methods read rows 0 to 4 by position, each unlocked once userInfo.CampUpgradeCount
 * reaches that row's LabBuffUpgrade, so they need the load to have finished with at least five
 * rows.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Text;

public class CampUpgradeTable : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; later copies destroy themselves, so every caller shares one table.
    /// </summary>
    public static CampUpgradeTable instance;

    /// <summary>
    /// Rows in file order; the stat methods and GetCurrentCampLevel address rows by this position.
    /// </summary>
    public List<CampUpgradeInfo> campUpgradeList = new List<CampUpgradeInfo>();
    /// <summary>
    /// Holds the same row objects keyed by CampId.
    /// </summary>
    public Dictionary<string, CampUpgradeInfo> campUpgradeDict = new Dictionary<string, CampUpgradeInfo>();

    public bool isReady = false;

    /// <summary>
    /// Column indexes filled from the header row by InitColumn. A name missing from the header
    /// leaves its index at 0, so that field is read from the first column.
    /// </summary>
    public int colCampId = 0;
    public int colStep = 0;
    public int colLabBuffUpgrade = 0;

    public int colBuffType1 = 0;
    public int colBuffType2 = 0;
    public int colBuffType3 = 0;
    public int colBuffType4 = 0;
    public int colBuffType5 = 0;

    public int colBuffTarget1 = 0;
    public int colBuffTarget2 = 0;
    public int colBuffTarget3 = 0;
    public int colBuffTarget4 = 0;
    public int colBuffTarget5 = 0;

    public int colBuffValue1 = 0;
    public int colBuffValue2 = 0;
    public int colBuffValue3 = 0;
    public int colBuffValue4 = 0;
    public int colBuffValue5 = 0;

    private StringBuilder _sb;

    /// <summary>
    /// Only the kept instance calls InitTable; a duplicate destroys its own GameObject without
    /// loading anything.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            GameObject.DontDestroyOnLoad(this.gameObject);

            InitTable();
        }
        else
            GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Starts the load and returns at once. Both collections stay empty until the callback runs, so
    /// stat methods called before then index rows that do not exist.
    /// </summary>
    void InitTable()
    {
        _sb = new StringBuilder();
        _sb.Length = 0;
        // Removing the extension gives "res_data_0109", which is passed as both of the first two
        // arguments.
        string bundleName = "res_data_0109.txt".Replace(".txt", string.Empty);
        // The callback decrypts and parses the asset text first and unloads the bundle only after
        // that.
        MEC.Timing.RunCoroutine(MyAssetBundleManager.Instance._LoadAssetBundleDB(bundleName, bundleName, 1, delegate (TextAsset textAsset) {
            string key = "AES_KEY_PLACEHOLDER";
            string iv = "AES_IV_PLACEHOLDER";
            AES myAlgo = new AES(key, iv);
            string origin = myAlgo.Decrypt(textAsset.text);
            ApplyContents(origin);
            MyAssetBundleManager.UnloadAssetBundle(bundleName, 1);
        }));
    }

    /// <summary>
    /// Row 0 must be the header, because it sets the column indexes that every later row is read
    /// through. Each data row yields one CampUpgradeInfo with exactly five detail entries, slots 1
    /// to 5 in order.
    /// </summary>
    void ApplyContents(string decrypted)
    {
        List<string> list = CSVReader.GetStringArray(CSVReader.SplitCsvGrid(decrypted));
        for (int i = 0; i < list.Count; i++)
        {
            if (i == 0)
            {
                string data = list[i];
                InitColumn(data);
            }
            else
            {
                // A row with fewer fields than a column index, or a field that fails to parse,
                // throws. That ends the loop and keeps only the rows added before it.
                string[] words = list[i].Split('|');

                CampUpgradeInfo info = new CampUpgradeInfo();
                info.CampId = words[colCampId];
                info.Step = int.Parse(words[colStep]);
                info.LabBuffUpgrade = int.Parse(words[colLabBuffUpgrade]);

                info.CampUpgradeDetailsInfoList = new List<CampUpgradeDetailsInfo>();

                CampUpgradeDetailsInfo detailsInfo_1 = new CampUpgradeDetailsInfo();
                // Enum.Parse is case-sensitive here and accepts an exact member name or a number,
                // so cells must match BuffType and TargetType spellings.
                detailsInfo_1.BuffType = (BuffType)Enum.Parse(typeof(BuffType), words[colBuffType1]);
                detailsInfo_1.BuffTarget = (TargetType)Enum.Parse(typeof(TargetType), words[colBuffTarget1]);
                // InvariantCulture fixes '.' as the decimal point, so "1.5" reads as 1.5 even on a
                // device whose locale uses a comma.
                detailsInfo_1.BuffValue = double.Parse(words[colBuffValue1], System.Globalization.CultureInfo.InvariantCulture);

                info.CampUpgradeDetailsInfoList.Add(detailsInfo_1);

                CampUpgradeDetailsInfo detailsInfo_2 = new CampUpgradeDetailsInfo();
                detailsInfo_2.BuffType = (BuffType)Enum.Parse(typeof(BuffType), words[colBuffType2]);
                detailsInfo_2.BuffTarget = (TargetType)Enum.Parse(typeof(TargetType), words[colBuffTarget2]);
                detailsInfo_2.BuffValue = double.Parse(words[colBuffValue2], System.Globalization.CultureInfo.InvariantCulture);

                info.CampUpgradeDetailsInfoList.Add(detailsInfo_2);

                CampUpgradeDetailsInfo detailsInfo_3 = new CampUpgradeDetailsInfo();
                detailsInfo_3.BuffType = (BuffType)Enum.Parse(typeof(BuffType), words[colBuffType3]);
                detailsInfo_3.BuffTarget = (TargetType)Enum.Parse(typeof(TargetType), words[colBuffTarget3]);
                detailsInfo_3.BuffValue = double.Parse(words[colBuffValue3], System.Globalization.CultureInfo.InvariantCulture);

                info.CampUpgradeDetailsInfoList.Add(detailsInfo_3);

                CampUpgradeDetailsInfo detailsInfo_4 = new CampUpgradeDetailsInfo();
                detailsInfo_4.BuffType = (BuffType)Enum.Parse(typeof(BuffType), words[colBuffType4]);
                detailsInfo_4.BuffTarget = (TargetType)Enum.Parse(typeof(TargetType), words[colBuffTarget4]);
                detailsInfo_4.BuffValue = double.Parse(words[colBuffValue4], System.Globalization.CultureInfo.InvariantCulture);

                info.CampUpgradeDetailsInfoList.Add(detailsInfo_4);

                CampUpgradeDetailsInfo detailsInfo_5 = new CampUpgradeDetailsInfo();
                detailsInfo_5.BuffType = (BuffType)Enum.Parse(typeof(BuffType), words[colBuffType5]);
                detailsInfo_5.BuffTarget = (TargetType)Enum.Parse(typeof(TargetType), words[colBuffTarget5]);
                detailsInfo_5.BuffValue = double.Parse(words[colBuffValue5], System.Globalization.CultureInfo.InvariantCulture);

                info.CampUpgradeDetailsInfoList.Add(detailsInfo_5);

                // The dictionary Add comes first and throws on a repeated CampId before the list
                // Add, so the two collections hold the same rows.
                campUpgradeDict.Add(words[colCampId], info);
                campUpgradeList.Add(info);
            }
        }
    }

    #region Column Init
    /// <summary>
    /// Maps each header name to its position; for example, a header starting
    /// "CampId|Step|LabBuffUpgrade" gives indexes 0, 1 and 2. Unknown names are ignored, and a
    /// repeated name keeps its last position.
    /// </summary>
    void InitColumn(string col)
    {
        string[] words = col.Split('|');
        for (int i = 0; i < words.Length; i++)
        {
            switch(words[i])
            {
                case "CampId":
                    colCampId = i;
                    break;

                case "Step":
                    colStep = i;
                    break;

                case "LabBuffUpgrade":
                    colLabBuffUpgrade = i;
                    break;

                case "BuffType1":
                    colBuffType1 = i;
                    break;

                case "BuffType2":
                    colBuffType2 = i;
                    break;

                case "BuffType3":
                    colBuffType3 = i;
                    break;

                case "BuffType4":
                    colBuffType4 = i;
                    break;

                case "BuffType5":
                    colBuffType5 = i;
                    break;

                case "BuffTarget1":
                    colBuffTarget1 = i;
                    break;

                case "BuffTarget2":
                    colBuffTarget2 = i;
                    break;

                case "BuffTarget3":
                    colBuffTarget3 = i;
                    break;

                case "BuffTarget4":
                    colBuffTarget4 = i;
                    break;

                case "BuffTarget5":
                    colBuffTarget5 = i;
                    break;

                case "BuffValue1":
                    colBuffValue1 = i;
                    break;

                case "BuffValue2":
                    colBuffValue2 = i;
                    break;

                case "BuffValue3":
                    colBuffValue3 = i;
                    break;

                case "BuffValue4":
                    colBuffValue4 = i;
                    break;

                case "BuffValue5":
                    colBuffValue5 = i;
                    break;
            }
        }
    }
    #endregion

    #region Table
    /// <summary>
    /// A linear search that returns the first row with this Step, or the type's default when no row
    /// matches.
    /// </summary>
    public CampUpgradeInfo GetCampUpgradeInfoByStep(int step)
    {
        return campUpgradeList.Find(x => x.Step == step);
    }

    /// <summary>
    /// Row i takes its effect from its own detail slot i (row 0 slot 0 for attack, row 1 slot 1 for
    /// HP), and the BuffType stored in that slot is not consulted. Example: Atk 100 with a row-0
    /// value of 10 becomes 100 + 100 × 10 × 0.01 = 110.
    /// </summary>
    public CharStat AddCampSelfBuff(CharStat stat)
    {
        CharStat newStat = stat;
        if(GameData.instance.userInfo.CampUpgradeCount >= (int)campUpgradeList[0].LabBuffUpgrade)
        {
            newStat.Atk += newStat.Atk * campUpgradeList[0].CampUpgradeDetailsInfoList[0].BuffValue * 0.01;
        }

        if(GameData.instance.userInfo.CampUpgradeCount >= (int)campUpgradeList[1].LabBuffUpgrade)
        {
            newStat.Hp += newStat.Hp * campUpgradeList[1].CampUpgradeDetailsInfoList[1].BuffValue * 0.01;
        }

        // Camp-targeted Atk and Hp percentages from the team are summed, then applied once after
        // the row buffs, so the two compound: 110 with a 5% total becomes 115.5.
        double atkPercent = 0;
        double hpPercent = 0;

        List<string> currentTeamDefault = GameData.instance.GetCurrentTeamExceptNone();
        for(int i=0; i<currentTeamDefault.Count; i++)
        {
            GD_Char gdChar = GameData.instance.GetGDCharFromObjectId(currentTeamDefault[i]);
            CharInfo ch = CharTable.instance.GetCharInfo(gdChar.CharId);
            // An unevolved character adds nothing, including its transcend buffs.
            if(gdChar.IsEvolve)
            {
                for (int j = 0; j < ch.AbilityBuffInfoList.Count; j++)
                {
                    if (ch.AbilityBuffInfoList[j].BuffTarget == TargetType.Camp)
                    {
                        if (ch.AbilityBuffInfoList[j].BuffType == BuffType.Atk)
                        {
                            atkPercent += ch.AbilityBuffInfoList[j].BuffValue;
                        }

                        if (ch.AbilityBuffInfoList[j].BuffType == BuffType.Hp)
                        {
                            hpPercent += ch.AbilityBuffInfoList[j].BuffValue;
                        }
                    }
                }

                // Only the first Transcend tiers count, and the list length caps them; for
                // example, Transcend 2 with four tiers uses tiers 0 and 1.
                if(gdChar.Transcend > 0)
                {
                    for(int j=0; j<ch.TranscendBuffInfoList.Count; j++)
                    {
                        if (j >= gdChar.Transcend)
                            break;

                        for (int k = 0; k < ch.TranscendBuffInfoList[j].BuffInfoList.Count; k++)
                        {
                            BuffInfo buffInfo = ch.TranscendBuffInfoList[j].BuffInfoList[k];
                            if (buffInfo.BuffTarget == TargetType.Camp)
                            {
                                if (buffInfo.BuffType == BuffType.Atk)
                                {
                                    atkPercent += buffInfo.BuffValue;
                                }

                                if (buffInfo.BuffType == BuffType.Hp)
                                {
                                    hpPercent += buffInfo.BuffValue;
                                }
                            }
                        }
                    }
                }
            }
        }

        newStat.Atk += newStat.Atk * atkPercent * 0.01;
        newStat.Hp += newStat.Hp * hpPercent * 0.01;

        return newStat;
    }

    /// <summary>
    /// Adds the attack bonus from row 4 slot 4, using the same unlock test as the self buff.
    /// </summary>
    public CharStat AddCampCharBuff(CharStat stat)
    {
        CharStat newStat = stat;
        if (GameData.instance.userInfo.CampUpgradeCount >= (int)campUpgradeList[4].LabBuffUpgrade)
        {
            newStat.Atk += newStat.Atk * campUpgradeList[4].CampUpgradeDetailsInfoList[4].BuffValue * 0.01;
        }

        return newStat;
    }

    /// <summary>
    /// Cuts MoveSpeed by the row 2 slot 2 percentage in float math; for example, speed 2 with a
    /// value of 20 becomes 2 − 2 × 20 × 0.01 = 1.6.
    /// </summary>
    public CharStat AddCampEnemyDebuff(CharStat stat)
    {
        CharStat newStat = stat;
        if (GameData.instance.userInfo.CampUpgradeCount >= (int)campUpgradeList[2].LabBuffUpgrade)
        {
            newStat.MoveSpeed -= newStat.MoveSpeed * (float)campUpgradeList[2].CampUpgradeDetailsInfoList[2].BuffValue * 0.01f;
        }

        return newStat;
    }

    /// <summary>
    /// Returns the row 3 slot 3 percentage of hp, or 0 while that row is locked; for example, hp
    /// 1000 with a value of 3 gives 30.
    /// </summary>
    public double GetCampPoisonDebuffValue(double hp)
    {
        double val = 0;
        if (GameData.instance.userInfo.CampUpgradeCount >= (int)campUpgradeList[3].LabBuffUpgrade)
        {
            val = hp * (double)campUpgradeList[3].CampUpgradeDetailsInfoList[3].BuffValue * 0.01;
        }

        return val;
    }

    /// <summary>
    /// Returns the index of the first row whose LabBuffUpgrade is above CampUpgradeCount, or the
    /// row count when no row is. An empty list gives 0. Example: thresholds 0, 2, 4, 6, 8 give 3
    /// for a count of 5 and 5 for a count of 9.
    /// </summary>
    public int GetCurrentCampLevel()
    {
        int retStep = 0;
        for(int i=0; i<instance.campUpgradeList.Count; i++)
        {
            if(GameData.instance.userInfo.CampUpgradeCount < instance.campUpgradeList[i].LabBuffUpgrade)
            {
                retStep = i;
                break;
            }

            retStep = campUpgradeList.Count;
        }

        return retStep;
    }

    #endregion
}
