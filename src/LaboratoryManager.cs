/*
 * Builds and runs a pooled NGUI laboratory screen where the player levels up buffs grouped by
 * category (battle and spell, camp, legend, puzzle). InitLaboratory stores a close callback and
 * starts a coroutine. The coroutine waits for GameData to be ready, picks the category and tab,
 * then ShowLaboratoryMenus spawns one row per matching LabBuffTable entry into the grid. The
 * per-category level-up methods charge the player using NeedMoney, store the new level in
 * GameData.userInfo, and refresh labels, buttons, analytics and notices. DestroyMe despawns the
 * rows, saves user info locally, fires the callback and deactivates the screen.
 */
using PathologicalGames;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using MEC;
using CodeStage.AntiCheat.ObscuredTypes;

public class LaboratoryManager : MonoBehaviour
{
    /// <summary>
    /// Holds the last instance whose Awake ran; any earlier one has had its GameObject destroyed.
    /// </summary>
    public static LaboratoryManager instance;
    /// <summary>
    /// DestroyMe calls this with true when the screen closes; if it is null, no call is made.
    /// </summary>
    private Action<bool> _callbackFunc;
    /// <summary>
    /// Pool prefab name passed to the "UI" pool when spawning a regular buff row; the two names
    /// below do the same for legend rows and the camp description row.
    /// </summary>
    private string LaboratoryMenuItemName = "LaboratoryMenuItem";
    private string LaboratoryLegendMenuItemName = "LaboratoryLegendMenuItem";
    private string LaboratoryCampDescItemName = "LaboratoryCampDescItem";

    public UIGrid laboratoryMenuGrid;
    public UILabel labNameLabel;
    public UIPanel labScrollViewPanel;
    /// <summary>
    /// Written back into the scroll panel's local x each time ShowLaboratoryMenus runs, so every
    /// rebuild starts the list from the same horizontal position. The offset below is restored to
    /// the clip offset x in the same step, and the two are applied together.
    /// </summary>
    private float _labScrollViewStartPosX;
    private float _labScrollViewStartOffsetX;
    public UIScrollView labScrollView;
    public UISprite labIconSprite;

    /// <summary>
    /// ShowLaboratoryMenus moves this per category: x -632 for battle, spell, puzzle and camp, and
    /// x -532 for legend.
    /// </summary>
    public Transform laboratoryLegendMenuItemTr;

    /// <summary>
    /// The category that ShowLaboratoryMenus builds; it starts at Battle.
    /// </summary>
    private BuffCat _labBuffCat = BuffCat.Battle;

    public BuffCat LabBuffCat {
        get { return _labBuffCat; }
        set { _labBuffCat = value; }
    }

    /// <summary>
    /// Set only when the camp category is shown. LabCampBuffLevelUp dereferences it, so the camp
    /// menu must have been built before a camp upgrade runs.
    /// </summary>
    private GameObject _laboratoryCampDescItemObj;

    public GameObject LaboratoryCampDescItemObj {
        get { return _laboratoryCampDescItemObj; }
        set { _laboratoryCampDescItemObj = value; }
    }

    /// <summary>
    /// Newest-wins singleton: a second manager destroys the first one's GameObject and takes over
    /// the static field, instead of destroying itself.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
            instance = this;
        else {
            Destroy(instance.gameObject);
            instance = this;
        }
    }

    public TabBtn[] tabBtns;

    /// <summary>
    /// Shared builder for sprite names. Each use appends, reads and then truncates it to length 0,
    /// so the next append starts from empty.
    /// </summary>
    private StringBuilder _sb = new StringBuilder();

    /// <summary>
    /// Entry point for opening the screen. It returns at once, while the MEC coroutine builds the
    /// menu on later frames.
    /// </summary>
    public void InitLaboratory(Action<bool> callback, PopupLaboratoryType type) {
        _callbackFunc = callback;
        Timing.RunCoroutine(_InitLaboratory(type));
    }

    IEnumerator<float> _InitLaboratory(PopupLaboratoryType type) {
        // Polls once per frame until GameData exists and reports ready, because the filter and
        // level data read later come from it.
        while (!GameData.instance || !GameData.instance.isReady) {
            yield return Timing.WaitForOneFrame;
        }
        
        // tabBtns index 0 is the battle tab and index 1 the camp tab. Any other type leaves
        // LabBuffCat and the tab selection as they were, and the menu is still built.
        switch (type) {
            case PopupLaboratoryType.Battle:
                LabBuffCat = BuffCat.Battle;
                tabBtns[0].SelectTab();
                break;
            case PopupLaboratoryType.Camp:
                LabBuffCat = BuffCat.Camp;
                tabBtns[1].SelectTab();
                break;
        }

        ShowLaboratoryMenus();

        // This final yield makes the coroutine end after one more second; nothing follows it.
        yield return 1.0f;
    }

    /// <summary>
    /// Fills laboratoryMenuGrid for the current LabBuffCat. It sets the title, icon, legend marker
    /// position and cell width, resets the scroll position, spawns the rows and asks the grid to
    /// lay them out. Nothing here clears the grid, so calling it again without
    /// DestroyLaboratoryMenus adds a second set of rows beside the first.
    /// </summary>
    public void ShowLaboratoryMenus() {
        switch(LabBuffCat) {
            // Puzzle, battle and spell share one layout: 396-wide cells and the spell title.
            // Legend rows get 492-wide cells. Camp keeps the battle geometry but uses the legend
            // title key and the quest icon.
            case BuffCat.Puzzle:
            case BuffCat.Battle:
            case BuffCat.Spell:
                labNameLabel.text = Language.Get("LABBUFF_SPELL_TITLE", "UILabBuff");
                labIconSprite.spriteName = _sb.Append("ico_lab_n").ToString();
                _sb.Length = 0;
                laboratoryLegendMenuItemTr.localPosition = new UnityEngine.Vector3(-632f, 0f, 0f);
                laboratoryMenuGrid.cellWidth = 396f;
                break;
            case BuffCat.Legend:
                labNameLabel.text = Language.Get("LABBUFF_LEGEND_TITLE", "UILabBuff");
                labIconSprite.spriteName = _sb.Append("ico_quest_n").ToString();
                _sb.Length = 0;
                laboratoryLegendMenuItemTr.localPosition = new UnityEngine.Vector3(-532f, 0f, 0f);
                laboratoryMenuGrid.cellWidth = 492f;
                break;
            case BuffCat.Camp:
                labNameLabel.text = Language.Get("LABBUFF_LEGEND_TITLE", "UILabBuff");
                labIconSprite.spriteName = _sb.Append("ico_quest_n").ToString();
                _sb.Length = 0;
                laboratoryLegendMenuItemTr.localPosition = new UnityEngine.Vector3(-632f, 0f, 0f);
                laboratoryMenuGrid.cellWidth = 396f;
                break;
        }

        // Resets the panel position and the clip offset together. Moving the panel without
        // shifting clipOffset by the same amount would show a different slice of the content.
        Vector3 pos = labScrollViewPanel.transform.localPosition;
        pos.x = _labScrollViewStartPosX;
        labScrollViewPanel.transform.localPosition = pos;

        Vector2 offset = labScrollViewPanel.clipOffset;
        offset.x = _labScrollViewStartOffsetX;
        labScrollViewPanel.clipOffset = offset;

        if(LabBuffCat == BuffCat.Camp) {
            // The camp description item is spawned into the same grid before the buff items. The
            // despawn loop in DestroyLaboratoryMenus returns it to the pool along with them.
            Transform laboratoryCampDescItemTr = PoolManager.Pools["UI"].Spawn(LaboratoryCampDescItemName, laboratoryMenuGrid.transform);
            // Forces the pooled object's scale to one and sets the row's z to -30 before the grid
            // positions it.
            laboratoryCampDescItemTr.localScale = Vector3.one;
            laboratoryCampDescItemTr.localPosition = new Vector3(0f, 0f, -30f);
            laboratoryCampDescItemTr.gameObject.GetComponent<LaboratoryCampDescItem>().SetLaboratoryCampDescItem();
            // Toggling active off and on makes the pooled object run its disable and enable
            // handlers again, now with the newly set data.
            laboratoryCampDescItemTr.gameObject.SetActive(false);
            laboratoryCampDescItemTr.gameObject.SetActive(true);
            LaboratoryCampDescItemObj = laboratoryCampDescItemTr.gameObject;
        }

        // Filter rule: the battle tab accepts entries whose category is Spell or Battle, and every
        // other tab accepts only an exact match. For example, an entry tagged Spell appears under
        // Battle but is skipped under Legend or Camp.
        for (int i = 0; i < LabBuffTable.instance.labBuffList.Count; i++) {
            if (LabBuffCat == BuffCat.Battle) {
                if (LabBuffTable.instance.labBuffList[i].BuffCat != BuffCat.Spell
                    && LabBuffTable.instance.labBuffList[i].BuffCat != BuffCat.Battle) {
                    continue;
                }
            }
            else if (LabBuffTable.instance.labBuffList[i].BuffCat != LabBuffCat) {
                continue;
            }

            // Legend entries use their own prefab and component; every other accepted entry
            // becomes a LaboratoryMenuItem.
            if(LabBuffCat == BuffCat.Legend) {
                Transform item = PoolManager.Pools["UI"].Spawn(LaboratoryLegendMenuItemName, laboratoryMenuGrid.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(0f, 0f, -30f);
                item.gameObject.GetComponent<LaboratoryLegendMenuItem>().SetLaboratoryLegendMenuItem(LabBuffTable.instance.labBuffList[i]);
                item.gameObject.SetActive(false);
                item.gameObject.SetActive(true);
            }
            else {
                Transform item = PoolManager.Pools["UI"].Spawn(LaboratoryMenuItemName, laboratoryMenuGrid.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(0f, 0f, -30f);
                item.gameObject.GetComponent<LaboratoryMenuItem>().SetLaboratoryMenuItem(LabBuffTable.instance.labBuffList[i]);
                item.gameObject.SetActive(false);
                item.gameObject.SetActive(true);
            }
        }

        // Setting repositionNow lets the grid lay the rows out on its next update. When it
        // finishes, the callback turns scroll restriction back on, which DestroyLaboratoryMenus
        // had turned off.
        laboratoryMenuGrid.onReposition = OnlaboratoryMenuGridReposition;
        laboratoryMenuGrid.repositionNow = true;
    }

    public void OnlaboratoryMenuGridReposition() {
        // Turned on only after layout, so the scroll view clamps against the final content bounds.
        labScrollView.restrictWithinPanel = true;
    }

    /// <summary>
    /// Tears down the current rows. Any SpringPanel left on the panel is removed so an unfinished
    /// scroll spring stops moving it. Restriction is switched off, and every grid child, including
    /// the camp description row, is despawned back under Pool_UI.
    /// </summary>
    public void DestroyLaboratoryMenus() {
        if (labScrollViewPanel.gameObject.GetComponent<SpringPanel>() != null)
            Destroy(labScrollViewPanel.gameObject.GetComponent<SpringPanel>());
        labScrollView.restrictWithinPanel = false;

        List<Transform> childList = laboratoryMenuGrid.GetChildList();
        for (int i = 0; i < childList.Count; i++) {
            PoolManager.Pools["UI"].Despawn(childList[i], Pool_UI.instance.gameObject.transform);
        }
    }
    //레벨업
    //버프레벨업 
    public void LabPuzzleBuffLevelUp(LabBuffInfo info, LaboratoryMenuItem item, bool isFree = false) {
        // Two paths share one shape. If the player already owns this puzzle buff, the cost comes
        // from NeedMoney at the current level and the level rises by one. Otherwise a new record
        // is created at level 1 for the flat InitUse price and appended to LabPuzzleBuffs. isFree
        // skips both the affordability check and the deduction. A failed check returns before the
        // level is stored or any money is spent.
        if (GameData.instance.IsExistPuzzleBuffFromBuffId(info.BuffId)) {
            LabUserBuffInfo buffInfo = GameData.instance.GetLabPuzzleBuffFromBuffId(info.BuffId);

            // A stored record without a buff id ends the call silently: no charge, no level change
            // and no UI update.
            if (buffInfo.LabBuff.BuffId == null)
                return;

            int needMoney = NeedMoney(buffInfo);

            if (!GameData.instance.CheckMoney(info.PurchaseType, needMoney) && !isFree) {
                CommonData.ShowPopupNotEnoughMoney(info.PurchaseType);
                return;
            }

            // NeedMoney was evaluated before this increment, so the price paid belongs to the old
            // level. Example with InitUse 100 and IncUse 50 at level 3: the player pays 100 + 3 ×
            // 50 = 250, the level becomes 4, and the label below shows the next price, 300.
            buffInfo.BuffLv++;
            GameData.instance.SetLabPuzzleBuff(buffInfo);

            if(!isFree)
                GameData.instance.UseMoney(info.PurchaseType, needMoney);
            item.levelLabel.text = string.Format("Lv. {0}", buffInfo.BuffLv);
            item.moneyLabel.text = NeedMoney(buffInfo).ToString();
   
            item.UpdateLevelUpValue();
            MoneyManager.instance.UpdateMoney();
            if (info.PurchaseType == PurchaseType.Gold) {
                // Enum.Parse throws ArgumentException unless the row's BuffId is the name of a
                // CurrencySpendType member, so each buff id used here needs a matching enum entry.
                // Other purchase types send no analytics event.
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Gold, needMoney);
            }
            else if (info.PurchaseType == PurchaseType.Cash) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Cash, needMoney);
            }
            // Refreshes every row's upgrade button, because the balance just changed and rows that
            // were affordable may no longer be.
            UpdateUpgradeButtons();

            CommonData.CheckClearDailyMission(MissionType.LabBuffUpgrade);
            // A cash purchase shows a cash-used notice with the amount and queues the upgrade
            // notice after it. Other currencies show the upgrade notice straight away.
            if (info.PurchaseType == PurchaseType.Cash) {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, needMoney.ToString());
                SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
            else {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
        }
        else {
            LabUserBuffInfo buffInfo = new LabUserBuffInfo();
            buffInfo.LabBuff = info;

            // A first purchase costs InitUse alone, with no per-level increment, since there is no
            // level yet.
            int needMoney = (int)buffInfo.LabBuff.InitUse;

            if (!GameData.instance.CheckMoney(info.PurchaseType, needMoney) && !isFree) {
                CommonData.ShowPopupNotEnoughMoney(info.PurchaseType);
                return;
            }

            buffInfo.BuffLv = 1;
            GameData.instance.userInfo.LabPuzzleBuffs.Add(buffInfo);

            if (!isFree)
                GameData.instance.UseMoney(info.PurchaseType, needMoney);
            item.levelLabel.text = string.Format("Lv. {0}", buffInfo.BuffLv);
            // The label now shows the cost of reaching level 2: InitUse + 1 × IncUse, for example
            // 100 + 50 = 150.
            item.moneyLabel.text = NeedMoney(buffInfo).ToString();

            item.UpdateLevelUpValue();
            MoneyManager.instance.UpdateMoney();
            if (info.PurchaseType == PurchaseType.Gold) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Gold, needMoney);
            }
            else if (info.PurchaseType == PurchaseType.Cash) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Cash, needMoney);
            }
            UpdateUpgradeButtons();
            CommonData.CheckClearDailyMission(MissionType.LabBuffUpgrade);
            if (info.PurchaseType == PurchaseType.Cash) {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, needMoney.ToString());
                SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
            else {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
        }
    }

    //버프레벨업 
    public void LabBattleBuffLevelUp(LabBuffInfo info, LaboratoryMenuItem item, bool isFree = false) {
        // Same flow as the puzzle version, but it reads and writes the battle buff store and
        // appends new records to LabBattleBuffs.
        if (GameData.instance.IsExistBattleBuffFromBuffId(info.BuffId)) {
            LabUserBuffInfo buffInfo = GameData.instance.GetLabBattleBuffFromBuffId(info.BuffId);

            if (buffInfo.LabBuff.BuffId == null)
                return;

            int needMoney = NeedMoney(buffInfo);

            if (!GameData.instance.CheckMoney(info.PurchaseType, needMoney) && !isFree) {
                CommonData.ShowPopupNotEnoughMoney(info.PurchaseType);
                return;
            }

            buffInfo.BuffLv++;
            GameData.instance.SetLabBattleBuff(buffInfo);

            if(!isFree)
                GameData.instance.UseMoney(info.PurchaseType, needMoney);
            item.levelLabel.text = string.Format("Lv. {0}", buffInfo.BuffLv);
            item.moneyLabel.text = NeedMoney(buffInfo).ToString();

            item.UpdateLevelUpValue();
            MoneyManager.instance.UpdateMoney();
            if (info.PurchaseType == PurchaseType.Gold) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Gold, needMoney);
            }
            else if (info.PurchaseType == PurchaseType.Cash) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Cash, needMoney);
            }
            UpdateUpgradeButtons();

            CommonData.CheckClearDailyMission(MissionType.LabBuffUpgrade);
            if(info.PurchaseType == PurchaseType.Cash) {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, needMoney.ToString());
                SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
            else {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
        }
        else {
            LabUserBuffInfo buffInfo = new LabUserBuffInfo();
            buffInfo.LabBuff = info;

            int needMoney = (int)buffInfo.LabBuff.InitUse;

            if (!GameData.instance.CheckMoney(info.PurchaseType, needMoney) && !isFree) {
                CommonData.ShowPopupNotEnoughMoney(info.PurchaseType);
                return;
            }

            buffInfo.BuffLv = 1;
            // New battle buffs start at level 1 and go straight into the user's list. DestroyMe
            // calls SaveUserInfoInLocal when the screen closes.
            GameData.instance.userInfo.LabBattleBuffs.Add(buffInfo);

            if (!isFree)
                GameData.instance.UseMoney(info.PurchaseType, needMoney);
            item.levelLabel.text = string.Format("Lv. {0}", buffInfo.BuffLv);
            item.moneyLabel.text = NeedMoney(buffInfo).ToString();

            item.UpdateLevelUpValue();
            MoneyManager.instance.UpdateMoney();
            if (info.PurchaseType == PurchaseType.Gold) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Gold, needMoney);
            }
            else if (info.PurchaseType == PurchaseType.Cash) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Cash, needMoney);
            }
            UpdateUpgradeButtons();
            CommonData.CheckClearDailyMission(MissionType.LabBuffUpgrade);
            if (info.PurchaseType == PurchaseType.Cash) {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, needMoney.ToString());
                SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
            else {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
        }
    }

    /// <summary>
    /// Spell version of the same flow, using the spell buff store and LabSpellBuffs.
    /// </summary>
    public void LabSpellLevelUp(LabBuffInfo info, LaboratoryMenuItem item, bool isFree = false) {
        if (GameData.instance.IsExistSpellBuffFromBuffId(info.BuffId)) {
            LabUserBuffInfo buffInfo = GameData.instance.GetLabSpellBuffFromBuffId(info.BuffId);

            if (buffInfo.LabBuff.BuffId == null)
                return;

            int needMoney = NeedMoney(buffInfo);

            if (!GameData.instance.CheckMoney(info.PurchaseType, needMoney) && !isFree) {
                CommonData.ShowPopupNotEnoughMoney(info.PurchaseType);
                return;
            }

            buffInfo.BuffLv++;
            GameData.instance.SetLabSpellBuff(buffInfo);

            if(!isFree)
                GameData.instance.UseMoney(info.PurchaseType, needMoney);
            item.levelLabel.text = string.Format("Lv. {0}", buffInfo.BuffLv);
            item.moneyLabel.text = NeedMoney(buffInfo).ToString();

            item.UpdateLevelUpValue();
            MoneyManager.instance.UpdateMoney();
            if (info.PurchaseType == PurchaseType.Gold) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Gold, needMoney);
            }
            else if (info.PurchaseType == PurchaseType.Cash) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Cash, needMoney);
            }
            UpdateUpgradeButtons();
            CommonData.CheckClearDailyMission(MissionType.LabBuffUpgrade);
            if (info.PurchaseType == PurchaseType.Cash) {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, needMoney.ToString());
                SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
            else {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
        }
        else {
            LabUserBuffInfo buffInfo = new LabUserBuffInfo();
            buffInfo.LabBuff = info;

            int needMoney = (int)buffInfo.LabBuff.InitUse;

            if (!GameData.instance.CheckMoney(info.PurchaseType, needMoney) && !isFree) {
                CommonData.ShowPopupNotEnoughMoney(info.PurchaseType);
                return;
            }

            buffInfo.BuffLv = 1;
            GameData.instance.userInfo.LabSpellBuffs.Add(buffInfo);

            if (!isFree)
                GameData.instance.UseMoney(info.PurchaseType, needMoney);
            item.levelLabel.text = string.Format("Lv. {0}", buffInfo.BuffLv);
            item.moneyLabel.text = NeedMoney(buffInfo).ToString();

            item.UpdateLevelUpValue();
            MoneyManager.instance.UpdateMoney();
            if (info.PurchaseType == PurchaseType.Gold) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Gold, needMoney);
            }
            else if (info.PurchaseType == PurchaseType.Cash) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Cash, needMoney);
            }
            UpdateUpgradeButtons();
            CommonData.CheckClearDailyMission(MissionType.LabBuffUpgrade);
            if (info.PurchaseType == PurchaseType.Cash) {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, needMoney.ToString());
                SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
            else {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
        }
    }

    /// <summary>
    /// Camp version of the flow. On top of the shared steps, each upgrade or first purchase raises
    /// userInfo.CampUpgradeCount by one and re-renders the camp description row. That re-render
    /// relies on LaboratoryCampDescItemObj having been set when ShowLaboratoryMenus built the camp
    /// category.
    /// </summary>
    public void LabCampBuffLevelUp(LabBuffInfo info, LaboratoryMenuItem item, bool isFree = false) {
        if (GameData.instance.IsExistCampBuffFromBuffId(info.BuffId)) {
            LabUserBuffInfo buffInfo = GameData.instance.GetLabCampBuffFromBuffId(info.BuffId);

            if (buffInfo.LabBuff.BuffId == null)
                return;

            int needMoney = NeedMoney(buffInfo);

            if (!GameData.instance.CheckMoney(info.PurchaseType, needMoney) && !isFree) {
                CommonData.ShowPopupNotEnoughMoney(info.PurchaseType);
                return;
            }

            buffInfo.BuffLv++;
            GameData.instance.SetLabCampBuff(buffInfo);

            if (!isFree)
                GameData.instance.UseMoney(info.PurchaseType, needMoney);
            item.levelLabel.text = string.Format("Lv. {0}", buffInfo.BuffLv);
            item.moneyLabel.text = NeedMoney(buffInfo).ToString();

            item.UpdateLevelUpValue();
            MoneyManager.instance.UpdateMoney();
            if (info.PurchaseType == PurchaseType.Gold) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Gold, needMoney);
            }
            else if (info.PurchaseType == PurchaseType.Cash) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Cash, needMoney);
            }
            UpdateUpgradeButtons();

            CommonData.CheckClearDailyMission(MissionType.LabBuffUpgrade);
            // Counted on both paths, so buying a new camp buff adds to the count just as leveling
            // an owned one does.
            GameData.instance.userInfo.CampUpgradeCount++;
            LaboratoryCampDescItemObj.GetComponent<LaboratoryCampDescItem>().SetLaboratoryCampDescItem();
            if (info.PurchaseType == PurchaseType.Cash) {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, needMoney.ToString());
                SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
            else {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
        }
        else {
            LabUserBuffInfo buffInfo = new LabUserBuffInfo();
            buffInfo.LabBuff = info;

            int needMoney = (int)buffInfo.LabBuff.InitUse;

            if (!GameData.instance.CheckMoney(info.PurchaseType, needMoney) && !isFree) {
                CommonData.ShowPopupNotEnoughMoney(info.PurchaseType);
                return;
            }

            buffInfo.BuffLv = 1;
            GameData.instance.userInfo.LabCampBuffs.Add(buffInfo);

            if (!isFree)
                GameData.instance.UseMoney(info.PurchaseType, needMoney);
            item.levelLabel.text = string.Format("Lv. {0}", buffInfo.BuffLv);
            item.moneyLabel.text = NeedMoney(buffInfo).ToString();

            item.UpdateLevelUpValue();
            MoneyManager.instance.UpdateMoney();
            if (info.PurchaseType == PurchaseType.Gold) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Gold, needMoney);
            }
            else if (info.PurchaseType == PurchaseType.Cash) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Cash, needMoney);
            }
            UpdateUpgradeButtons();

            CommonData.CheckClearDailyMission(MissionType.LabBuffUpgrade);
            GameData.instance.userInfo.CampUpgradeCount++;
            LaboratoryCampDescItemObj.GetComponent<LaboratoryCampDescItem>().SetLaboratoryCampDescItem();
            if (info.PurchaseType == PurchaseType.Cash) {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, needMoney.ToString());
                SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
            else {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
        }
    }

    /// <summary>
    /// Legend version of the flow, taking a LaboratoryLegendMenuItem row. It refreshes buttons
    /// through UpdateLegendUpgradeButtons, which reads the grid held by CharSettingManager's legend
    /// manager rather than this manager's grid.
    /// </summary>
    public void LabLegendBuffLevelUp(LabBuffInfo info, LaboratoryLegendMenuItem item, bool isFree = false) {
        if (GameData.instance.IsExistLegendBuffFromBuffId(info.BuffId)) {
            LabUserBuffInfo buffInfo = GameData.instance.GetLabLegendBuffFromBuffId(info.BuffId);

            if (buffInfo.LabBuff.BuffId == null)
                return;

            int needMoney = NeedMoney(buffInfo);

            if (!GameData.instance.CheckMoney(info.PurchaseType, needMoney) && !isFree) {
                CommonData.ShowPopupNotEnoughMoney(info.PurchaseType);
                return;
            }

            buffInfo.BuffLv++;
            GameData.instance.SetLabLegendBuff(buffInfo);

            if(!isFree)

                GameData.instance.UseMoney(info.PurchaseType, needMoney);
            item.levelLabel.text = string.Format("Lv. {0}", buffInfo.BuffLv);
            item.moneyLabel.text = NeedMoney(buffInfo).ToString();

            item.UpdateLevelUpValue();
            MoneyManager.instance.UpdateMoney();
            if (info.PurchaseType == PurchaseType.Gold) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Gold, needMoney);
            }
            else if (info.PurchaseType == PurchaseType.Cash) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Cash, needMoney);
            }
            UpdateLegendUpgradeButtons();
            CommonData.CheckClearDailyMission(MissionType.LabBuffUpgrade);
            if (info.PurchaseType == PurchaseType.Cash) {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, needMoney.ToString());
                SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
            else {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
        }
        else {
            LabUserBuffInfo buffInfo = new LabUserBuffInfo();
            buffInfo.LabBuff = info;

            int needMoney = (int)buffInfo.LabBuff.InitUse;

            if (!GameData.instance.CheckMoney(info.PurchaseType, needMoney) && !isFree) {
                CommonData.ShowPopupNotEnoughMoney(info.PurchaseType);
                return;
            }

            buffInfo.BuffLv = 1;
            GameData.instance.userInfo.LabLegendBuffs.Add(buffInfo);

            if (!isFree)
                GameData.instance.UseMoney(info.PurchaseType, needMoney);
            item.levelLabel.text = string.Format("Lv. {0}", buffInfo.BuffLv);
            item.moneyLabel.text = NeedMoney(buffInfo).ToString();

            item.UpdateLevelUpValue();
            MoneyManager.instance.UpdateMoney();
            if (info.PurchaseType == PurchaseType.Gold) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Gold, needMoney);
            }
            else if (info.PurchaseType == PurchaseType.Cash) {
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(
                    (CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), item.LabBuffInfo_r.BuffId)
                    , ItemType.Cash, needMoney);
            }
            UpdateLegendUpgradeButtons();
            CommonData.CheckClearDailyMission(MissionType.LabBuffUpgrade);
            if (info.PurchaseType == PurchaseType.Cash) {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, needMoney.ToString());
                SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
            else {
                SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LabBuffUpGrade);
            }
        }
    }

    /// <summary>
    /// Cost of the next level for an owned buff: InitUse plus BuffLv times IncUse. The float
    /// product is added and the int cast truncates the total toward zero. Example with InitUse 100
    /// and IncUse 50: level 0 gives 100, and level 4 gives 300.
    /// </summary>
    public int NeedMoney(LabUserBuffInfo labBuff) {
        int needMoney = 0;
        needMoney = (int)(labBuff.LabBuff.InitUse + (labBuff.BuffLv * (float)labBuff.LabBuff.IncUse));
        return needMoney;
    }

    /// <summary>
    /// GetComponentsInChildren without arguments collects only active rows, so inactive rows in the
    /// grid are not refreshed.
    /// </summary>
    public void UpdateUpgradeButtons() {
        LaboratoryMenuItem[] lmi = laboratoryMenuGrid.GetComponentsInChildren<LaboratoryMenuItem>();
        for(int i = 0; i < lmi.Length; i++) {
            lmi[i].SetUpgradeButton();
        }
    }

    public void UpdateLegendUpgradeButtons() {
        // Only legend rows whose LegendCharId matches the objectId of a character in
        // GameData.charList get their button refreshed. Rows for characters not in that list keep
        // their current state.
        LaboratoryLegendMenuItem[] lmi = CharSettingManager.instance.laboratoryLegendManager.laboratoryMenuGrid.GetComponentsInChildren<LaboratoryLegendMenuItem>();
        for (int i = 0; i < lmi.Length; i++) {
            if(GameData.instance.charList.Exists(x => (ObscuredString)x.objectId == lmi[i].LabBuffInfo_r.LegendCharId)) {
                lmi[i].SetUpgradeButton();
            }
        }
    }

    /// <summary>
    /// Clears the rows only; unlike DestroyMe, it does not save, call back or hide the screen.
    /// </summary>
    public void RemoveLaboratorySetting() {
        DestroyLaboratoryMenus();
    }

    /// <summary>
    /// CloseLaboratory and OnCloseButtonClick both run the same close sequence in DestroyMe.
    /// </summary>
    public void CloseLaboratory() {
        DestroyMe();
    }

    public void OnCloseButtonClick() {
        DestroyMe();
    }

    /// <summary>
    /// Close sequence, in a fixed order. Rows are despawned before the GameObject is hidden, and
    /// user data is saved locally. The lobby camp skin is set to the current camp level from
    /// CampUpgradeTable, so camp upgrades made here take effect. The callback then reports true and
    /// missions are rechecked. Finally the screen is deactivated rather than destroyed, so the
    /// instance field still points at it.
    /// </summary>
    void DestroyMe() {
        RemoveLaboratorySetting();
        CommonData.SaveUserInfoInLocal();
        LobbyCharManager.instance.campSkinUtils.SetSkinLevel(CampUpgradeTable.instance.GetCurrentCampLevel());
        if(_callbackFunc != null)
            _callbackFunc(true);
        MenuManager.instance.MissionCheck();
        gameObject.SetActive(false);
    }
}
