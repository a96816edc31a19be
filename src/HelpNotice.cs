/*
 * Shows a help popup with a localized description, looked up by a key built from the notice type,
 * optionally prefixed with the colored stat name, plus an icon chosen per type. ShowHelpNotice
 * fills the label and icon and then turns the pivot object on, and HideHelpNotice turns it off
 * again. The static instance points at the first component whose Awake runs.
 */
using UnityEngine;
using System.Text;

public class HelpNotice : MonoBehaviour
{
    public static HelpNotice instance = null;

    const string MS_HELO_INFO_ = "MS_HELO_INFO_";
    StringBuilder _sb = new StringBuilder();

    public GameObject pivot;
    public UISprite iconImage;
    public UILabel desc;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void ShowHelpNotice(HelpNoticeType type, bool isStat)
    {
        // For PhyAtk the key is "MS_HELO_INFO_PhyAtk", read from the UICommon table. The shared
        // builder is emptied right after, so the next format starts clean.
        string textkey = _sb.AppendFormat("{0}{1}", MS_HELO_INFO_, type.ToString()).ToString();
        _sb.Length = 0;
        string text = Language.Get(textkey, "UICommon");

        if (isStat)
        {
            string key = Language.Get(type.ToString(), "Stat");
            // The stat name from the Stat table is shown in brackets in one color tag and the help
            // text after it in another, using the label's color tags.
            desc.text = _sb.AppendFormat("[FFE612FF][{0}][-] [FFFFFFFF]{1}[-]", key, text).ToString();
            _sb.Length = 0;
        }
        else
        {
            desc.text = text;
        }

        // Types without a case leave the previous sprite on the icon.
        switch (type)
        {
            case HelpNoticeType.PhyAtk: iconImage.spriteName = "ico_stat_atk"; break;
            case HelpNoticeType.MagAtk: iconImage.spriteName = "ico_stat_magic_atk"; break;
            case HelpNoticeType.Hp: iconImage.spriteName = "ico_stat_stamina"; break;
            case HelpNoticeType.PhyDef: iconImage.spriteName = "ico_stat_defense"; break;
            case HelpNoticeType.MagDef: iconImage.spriteName = "ico_stat_magic_defense"; break;
            case HelpNoticeType.CriPercent: iconImage.spriteName = "ico_stat_critical_chance"; break;
            case HelpNoticeType.CriDamage: iconImage.spriteName = "ico_stat_critical_damage"; break;
            case HelpNoticeType.Evade: iconImage.spriteName = "ico_stat_dodge"; break;
            case HelpNoticeType.MoveSpeed: iconImage.spriteName = "ico_stat_speed"; break;
            case HelpNoticeType.AtkSpeed: iconImage.spriteName = "ico_stat_atk_speed"; break;
            case HelpNoticeType.AtkRange: iconImage.spriteName = "ico_stat_atk_space"; break;

            case HelpNoticeType.NormalTreasureChest: iconImage.spriteName = "img_treasure_minibox_01"; break;
            case HelpNoticeType.MagicTreasureChest: iconImage.spriteName = "img_treasure_minibox_02"; break;
            case HelpNoticeType.EpicTreasureChest: iconImage.spriteName = "img_treasure_minibox_03"; break;
            case HelpNoticeType.LegendTreasureChest: iconImage.spriteName = "img_treasure_minibox_04"; break;
        }

        pivot.SetActive(true);
    }

    public void HideHelpNotice()
    {
        pivot.SetActive(false);
    }
}
