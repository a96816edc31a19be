/*
 * Awake keeps the first instance, which starts a MEC coroutine to load a text asset from the
 * bundle. The callback decrypts the text with AES, parses it into CashShopInfo entries and then
 * unloads the bundle. The header row sets the col fields to cell indices, and every later row is
 * read through them. isReady turns true only once all rows are added, so readers should wait for
 * it before using cashShopList.
 */
using System.Collections.Generic;
using UnityEngine;
using MEC;

/// <summary>
/// Singleton that loads the gem packs sold for real money from a content bundle; it survives
/// scene loads.
/// </summary>
public class CashShopTable : MonoBehaviour
{
    public static CashShopTable instance = null;

    public bool isReady = false;

    public List<CashShopInfo> cashShopList = new List<CashShopInfo>();

    /// <summary>
    /// Each index starts at 0. A header without that column name leaves it at 0, so the field is
    /// read from the first cell.
    /// </summary>
    public int colCashShopId;
    public int colLimitedType;
    public int colLimitedCount;
    public int colPurchaseType;
    public int colUse;
    public int colRewardType;
    public int colRewardValue;
    public int colRewardBonus;
    public int colGoogleStoreId;
    public int colAppleStoreId;
    public int colOneStoreId;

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
            // The whole GameObject of a second copy is removed, so the bundle is loaded only once.
            Destroy(gameObject);
        }
    }

    void InitTable()
    {
        string bundleName = "res_data_0105";
        Timing.RunCoroutine(
            MyAssetBundleManager.Instance._LoadAssetBundleDB(
                    bundleName,
                    bundleName,
                    1,
                    (textAsset) =>
                    {
                        AES aes = new AES("AES_KEY_PLACEHOLDER", "AES_IV_PLACEHOLDER");
                        ApplyContents(aes.Decrypt(textAsset.text));
                        // Unloading follows parsing, because the text asset has to be read first.
                        MyAssetBundleManager.UnloadAssetBundle(bundleName, 1);
                    })
                );
    }

    /// <summary>
    /// The first row is the header; a cell that doesn't parse stops the remaining rows.
    /// </summary>
    void ApplyContents(string decrypted)
    {
        // The round trip through the grid drops blank lines and pads short rows to the header's
        // width, so every index stays in range. With an 11-cell header, a 9-cell row gets two
        // empty cells, and an empty int cell then fails int.Parse.
        List<string> rows = CSVReader.GetStringArray(CSVReader.SplitCsvGrid(decrypted));

        for (int i = 0; i < rows.Count; i++)
        {
            if (i == 0)
            {
                InitColumn(rows[i]);
                continue;
            }
            string[] columns = rows[i].Split('|');

            CashShopInfo cell = new CashShopInfo();
            cell.CashShopId = columns[colCashShopId];
            // This Enum.Parse overload is case-sensitive and also accepts numeric strings.
            cell.LimitedType = (ItemBuyType)System.Enum.Parse(typeof(ItemBuyType), columns[colLimitedType]);
            cell.LimitedCount = int.Parse(columns[colLimitedCount]);
            cell.PurchaseType = (PurchaseType)System.Enum.Parse(typeof(PurchaseType), columns[colPurchaseType]);
            cell.Use = int.Parse(columns[colUse]);
            cell.RewardType = (RewardType)System.Enum.Parse(typeof(RewardType), columns[colRewardType]);
            cell.RewardValue = int.Parse(columns[colRewardValue]);
            cell.RewardBonus = int.Parse(columns[colRewardBonus]);
            cell.GoogleStoreId = columns[colGoogleStoreId];
            cell.AppleStoreId = columns[colAppleStoreId];
            cell.OneStoreId = columns[colOneStoreId];
            cashShopList.Add(cell);
        }
        // If a row throws, this line is never reached and isReady stays false.
        isReady = true;
    }

    void InitColumn(string col)
    {
        // Names not listed here are ignored. If a name appears twice, its last index wins.
        string[] columns = col.Split('|');
        for (int i = 0; i < columns.Length; i++)
        {
            switch (columns[i])
            {
                case "CashShopId": colCashShopId = i; break;
                case "LimitedType": colLimitedType = i; break;
                case "LimitedCount": colLimitedCount = i; break;
                case "PurchaseType": colPurchaseType = i; break;
                case "Use": colUse = i; break;
                case "RewardType": colRewardType = i; break;
                case "RewardValue": colRewardValue = i; break;
                case "RewardBonus": colRewardBonus = i; break;
                case "GoogleStoreId": colGoogleStoreId = i; break;
                case "AppleStoreId": colAppleStoreId = i; break;
                case "OneStoreId": colOneStoreId = i; break;
            }
        }
    }
}
