using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The upgrade tab of the hero popup: one evolve row and one row per transcend step the hero's
/// grade allows. The upgrades themselves are CharSettingManager's.
/// </summary>
public class CharUpgrade : MonoBehaviour
{
    public static CharUpgrade instance;

    private string charUpgradeItemName = "CharUpgradeItem";

    public UIGrid charUpgradeGrid;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Assumes the grid was emptied by DestroyCharUpgrade first, as CharInfoManager does.
    /// </summary>
    public void ShowCharUpgrade(GD_Char gd_char)
    {
        CharInfo charInfo = CharTable.instance.GetCharInfo(gd_char.CharId);

        Transform evolveTrans = SpawnCharUpgradeItem();
        evolveTrans.gameObject.GetComponent<CharUpgradeItem>().SetCharUpgradeEvolveItem(gd_char, UpgradeType.Evolve);
        // Toggling off and on makes the pooled row run its enable logic again.
        evolveTrans.gameObject.SetActive(false);
        evolveTrans.gameObject.SetActive(true);

        // Row i shows the step from transcend i to i + 1.
        int maxTranscend = CharSettingManager.instance.MaxTranscendByGrade(charInfo.Grade);
        for (int i = 0; i < maxTranscend; i++)
        {
            Transform transcendTrans = SpawnCharUpgradeItem();
            transcendTrans.gameObject.GetComponent<CharUpgradeItem>().SetCharUpgradeTranscendItem(gd_char, UpgradeType.Transcend, i);
            transcendTrans.gameObject.SetActive(false);
            transcendTrans.gameObject.SetActive(true);
        }

        charUpgradeGrid.Reposition();
    }

    Transform SpawnCharUpgradeItem()
    {
        Transform itemTrans = PoolManager.Pools["UI"].Spawn(charUpgradeItemName, charUpgradeGrid.transform);
        itemTrans.localScale = Vector3.one;
        itemTrans.localPosition = new Vector3(0, 0, -30);
        return itemTrans;
    }

    public void DestroyCharUpgrade()
    {
        List<Transform> items = charUpgradeGrid.GetChildList();
        for (int i = 0; i < items.Count; i++)
        {
            PoolManager.Pools["UI"].Despawn(items[i], Pool_UI.instance.gameObject.transform);
        }
    }

    /// <summary>
    /// After an evolve or transcend every row shows the hero's new power, with the camp buff, as
    /// the rows compute it.
    /// </summary>
    public void UpdateAllABCharPower(GD_Char gd_char)
    {
        CharInfo charInfo = CharTable.instance.GetCharInfo(gd_char.CharId);
        CharStat charStat = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, GameData.instance.userInfo.UserId, charInfo, gd_char);
        charStat = CampUpgradeTable.instance.AddCampCharBuff(charStat);
        int power = (int)((charStat.Atk * 2.0 + charStat.Hp) / charStat.AtkSpeed);

        List<Transform> items = charUpgradeGrid.GetChildList();
        for (int i = 0; i < items.Count; i++)
        {
            items[i].GetComponent<CharUpgradeItem>().UpdateABCharPower(power);
        }
    }
}
