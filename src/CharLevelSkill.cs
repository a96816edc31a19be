using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The level-skill tab of the hero popup: the hero's active skill, described next to its card.
/// </summary>
public class CharLevelSkill : MonoBehaviour
{
    public static CharLevelSkill instance;

    private string charActSkillItemName = "CharActSkillItem";

    public UILabel titleLabel;
    public UIGrid charActSkillGrid;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Assumes the grid was emptied by DestroyCharLevelSkill first, as CharInfoManager does.
    /// </summary>
    public void ShowCharLevelSkill(GD_Char gd_char)
    {
        titleLabel.text = Language.Get("UNIT_INFO_LBL_Skill", "UIUnit");

        Transform itemTrans = PoolManager.Pools["UI"].Spawn(charActSkillItemName, charActSkillGrid.transform);
        itemTrans.localScale = Vector3.one;
        itemTrans.localPosition = new Vector3(0, 0, -30);
        itemTrans.gameObject.GetComponent<CharActSkillItem>().SetCharActSkillItem(gd_char);
        // Toggling off and on makes the pooled row run its enable logic again.
        itemTrans.gameObject.SetActive(false);
        itemTrans.gameObject.SetActive(true);

        charActSkillGrid.Reposition();
    }

    public void DestroyCharLevelSkill()
    {
        List<Transform> items = charActSkillGrid.GetChildList();
        for (int i = 0; i < items.Count; i++)
        {
            PoolManager.Pools["UI"].Despawn(items[i], Pool_UI.instance.gameObject.transform);
        }
    }
}
