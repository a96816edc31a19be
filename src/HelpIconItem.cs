using UnityEngine;

/// <summary>
/// Shows a help notice while pressed and hides it on release.
/// </summary>
public class HelpIconItem : MonoBehaviour {

	//! 도움말 TYPE
	public HelpNoticeType type;


	//! 스탯 여부
	public bool isStat = true;
	//! 프레스 함수
	public void OnPress(bool isPress)
	{
		// A stat icon of no type works its type out from its sprite on each press; type stays as set.
		HelpNoticeType type = this.type;
		if (type == HelpNoticeType.NONE)
		{
			if (isStat)
			{
				// The first child sprite decides: "ico_stat_atk" means PhyAtk, and any other name
				// means MagAtk.
				UISprite sprite = base.gameObject.GetComponentInChildren<UISprite>();

				if (sprite.spriteName == "ico_stat_atk")
				{
					type = HelpNoticeType.PhyAtk;
				}

				else
				{
					type = HelpNoticeType.MagAtk;
				}
			}

			else
			{
				// A non-stat icon with no type ignores both press and release.
				return;
			}
		}

		if (isPress)
		{
			HelpNotice.instance.ShowHelpNotice(type, isStat);
		}
		else
		{
			HelpNotice.instance.HideHelpNotice();
		}
	}
}
