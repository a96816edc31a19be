/*
 * Loads gift rows from an encrypted text asset in an asset bundle into a singleton that persists
 * across scenes, and hands out a random gift. Awake keeps the first instance and starts the load
 * through an MEC coroutine. Its callback decrypts the text and parses it in ApplyContents, where
 * the header row is mapped to column indices by InitColumn, then unloads the bundle. giftList and
 * giftDict stay empty until that callback has run.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using System.Text;
using MEC;

public class GiftTable : MonoBehaviour
{
    public static GiftTable instance = null;

    public bool isReady = false;

    public List<GiftInfo> giftList = new List<GiftInfo>();
    public Dictionary<string, GiftInfo> giftDict = new Dictionary<string, GiftInfo>();

    public int colGiftId;
    public int colRewardType;
    public int colRewardValue;

    StringBuilder _sb;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            InitTable();
        }
        else
        {
            // A later copy destroys its own GameObject, so the table is loaded and parsed only
            // once.
            Destroy(gameObject);
        }
    }

    void InitTable()
    {
        _sb = new StringBuilder();
        _sb.Length = 0;

        // The bundle name is the file name with the .txt extension removed, and it is passed as
        // both the bundle and the asset name.
        string bundleName = "res_data_0108.txt".Replace(".txt", string.Empty);
        Timing.RunCoroutine(
            MyAssetBundleManager.Instance._LoadAssetBundleDB(
                    bundleName,
                    bundleName,
                    1,
                    (textAsset) =>
                    {
                        AES aes = new AES("AES_KEY_PLACEHOLDER", "AES_IV_PLACEHOLDER");
                        string decrypted = aes.Decrypt(textAsset.text);
                        ApplyContents(decrypted);

                        // The bundle is unloaded only after parsing, once the rows are already
                        // held in the lists.
                        MyAssetBundleManager.UnloadAssetBundle(bundleName, 1);
                    })
                );
    }

    void ApplyContents(string decrypted)
    {
        List<string> rows = CSVReader.GetStringArray(CSVReader.SplitCsvGrid(decrypted));

        for (int i = 0; i < rows.Count; i++)
        {
            if (i == 0)
            {
                // Row 0 is the header and must come first, so the col* indices are set before any
                // data row is read.
                InitColumn(rows[i]);
            }
            else
            {
                // Fields are split on '|'. A header that lacks one of the names leaves that index
                // at 0, the first column.
                string[] columns = rows[i].Split('|');

                GiftInfo cell = new GiftInfo();

                cell.GiftId = columns[colGiftId];
                cell.RewardType = (RewardType)System.Enum.Parse(typeof(RewardType), columns[colRewardType]);
                cell.RewardValue = int.Parse(columns[colRewardValue]);

                // Dictionary.Add throws on a repeated GiftId, and Enum.Parse or int.Parse throw on
                // text they cannot read, which ends the parse.
                giftDict.Add(columns[colGiftId], cell);
                giftList.Add(cell);
            }
        }
    }

    void InitColumn(string col)
    {
        string[] columns = col.Split('|');

        for (int i = 0; i < columns.Length; i++)
        {
            switch (columns[i])
            {
                case "GiftId":
                    colGiftId = i;
                    break;

                case "RewardType":
                    colRewardType = i;
                    break;

                case "RewardValue":
                    colRewardValue = i;
                    break;


                default:
                    break;

            }
        }
    }

    public GiftInfo GetRandomGift()
    {
        // The int overload of Random.Range excludes the upper bound, so with 3 gifts rndidx is 0,
        // 1 or 2. The list must not be empty, because Range(0, 0) returns 0 and the index then
        // throws.
        int rndidx = Random.Range(0, giftList.Count);
        return giftList[rndidx];
    }
}
