/*
 * Loads the gold shop catalogue from an encrypted text asset into a singleton that persists across
 * scenes. Awake keeps the first instance and starts an MEC coroutine that loads the bundle. Its
 * callback decrypts the text, parses it in ApplyContents and unloads the bundle. InitColumn maps
 * the header row to column indices, so columns can be reordered in the data without code changes.
 * GoldShopManager reads goldShopList to build the shop, and that list is empty until the callback
 * has run.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using System.Text;
using MEC;

public class GoldShopTable : MonoBehaviour
{
    public static GoldShopTable instance = null;

    public bool isReady = false;

    public List<GoldShopInfo> goldShopList = new List<GoldShopInfo>();
    public Dictionary<string, GoldShopInfo> goldShopDict = new Dictionary<string, GoldShopInfo>();

    public int colGoldShopId;
    public int colLimitedType;
    public int colLimitedCount;
    public int colPurchaseType;
    public int colUse;
    public int colRewardType;
    public int colRewardValue;
    public int colRewardBonus;

    StringBuilder _sb = new StringBuilder();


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
            // A duplicate object is destroyed, so the catalogue is parsed only once.
            Destroy(gameObject);
        }
    }

    void InitTable()
    {
        _sb = new StringBuilder();
        _sb.Length = 0;

        // The bundle name is the file name with .txt removed, and it is used as both the bundle
        // and the asset name.
        string bundleName = "res_data_0101.txt".Replace(".txt", string.Empty);
        Timing.RunCoroutine(
            MyAssetBundleManager.Instance._LoadAssetBundleDB(
                    bundleName,
                    bundleName,
                    1,
                    (textAsset) =>
                    {
                        // The asset text is AES-encrypted, so decryption has to come before
                        // parsing.
                        AES aes = new AES("AES_KEY_PLACEHOLDER", "AES_IV_PLACEHOLDER");
                        string decrypted = aes.Decrypt(textAsset.text);
                        ApplyContents(decrypted);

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
                // The header row is read first, so every col* index is set before the first data
                // row.
                InitColumn(rows[i]);
            }
            else
            {
                // Rows are split on '|'. A header that lacks one of the eight names leaves that
                // index at 0, the first column.
                string[] columns = rows[i].Split('|');

                GoldShopInfo cell = new GoldShopInfo();

                cell.GoldShopId = columns[colGoldShopId];
                // Enum.Parse needs the exact member name, such as an ItemBuyType member for
                // LimitedType. Any other text throws.
                cell.LimitedType = (ItemBuyType)System.Enum.Parse(typeof(ItemBuyType), columns[colLimitedType]);
                cell.LimitedCount = int.Parse(columns[colLimitedCount]);
                cell.PurchaseType = (PurchaseType)System.Enum.Parse(typeof(PurchaseType), columns[colPurchaseType]);
                cell.Use = int.Parse(columns[colUse]);
                cell.RewardType = (RewardType)System.Enum.Parse(typeof(RewardType), columns[colRewardType]);
                // RewardValue is the total amount granted, bonus included. GoldShopItem subtracts
                // RewardBonus to show the base amount.
                cell.RewardValue = int.Parse(columns[colRewardValue]);
                cell.RewardBonus = int.Parse(columns[colRewardBonus]);

                // Add throws on a repeated GoldShopId, so ids must be unique. The dictionary and
                // the list hold the same objects.
                goldShopDict.Add(columns[colGoldShopId], cell);
                goldShopList.Add(cell);
            }
        }
    }

    void InitColumn(string col)
    {
        string[] columns = col.Split('|');

        for (int i = 0; i < columns.Length; i++)
        {
            // Header names not listed here fall into the default case and are ignored.
            switch (columns[i])
            {
                case "GoldShopId":
                    colGoldShopId = i;
                    break;

                case "LimitedType":
                    colLimitedType = i;
                    break;

                case "LimitedCount":
                    colLimitedCount = i;
                    break;

                case "PurchaseType":
                    colPurchaseType = i;
                    break;

                case "Use":
                    colUse = i;
                    break;

                case "RewardType":
                    colRewardType = i;
                    break;

                case "RewardValue":
                    colRewardValue = i;
                    break;

                case "RewardBonus":
                    colRewardBonus = i;
                    break;

                default:
                    break;

            }
        }
    }
}
