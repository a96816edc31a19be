/*
 * Drives a layered Spine camp made of one base skeleton and seven overlay skeletons. InitForLobby
 * or InitForBattle puts every part on the NGUI or Default layer with a fixed per-part number.
 * SetSkinLevel picks which overlays are shown and which skin each part wears for levels 0 to 5.
 * AddAnimation and SetAnimation send one animation name to the overlays that are active at that
 * moment, so calling SetSkinLevel first decides which overlays get it. The base skeleton gets
 * layers and skins but is never hidden or animated here.
 */
using UnityEngine;
using Spine.Unity;

public class CampSkinUtils : MonoBehaviour
{
    /// <summary>
    /// Base skeleton; SetSkinLevel changes its skin but never deactivates it, and the animation
    /// methods leave it alone.
    /// </summary>
    public SkeletonAnimation camp_skelAnim;

    /// <summary>
    /// Effect overlays; the numbers given in the layer methods order them as ef_bottom, ef_back,
    /// then the base skeleton, then ef_top.
    /// </summary>
    public SkeletonAnimation ef_bottom_skelAnim;
    public SkeletonAnimation ef_back_skelAnim;
    public SkeletonAnimation ef_top_skelAnim;

    /// <summary>
    /// Part overlays that follow ef_top in the layer ordering: wing, horn, then sandglass.
    /// </summary>
    public SkeletonAnimation camp_wing_skelAnim;
    public SkeletonAnimation camp_horn_skelAnim;
    public SkeletonAnimation camp_sandglass_skelAnim;

    /// <summary>
    /// Last part in the layer ordering, and the only overlay that stays hidden until level 5.
    /// </summary>
    public SkeletonAnimation ef_side_skelAnim;

    /// <summary>
    /// Puts every part on the NGUI layer, passing 1 to 8 in the order bottom, back, base, top,
    /// wing, horn, sandglass, side. LayerMask.NameToLayer returns -1 when no layer has that name,
    /// so a project without an NGUI layer passes -1 to every call.
    /// </summary>
    public void InitForLobby()
    {
        SpineUtils.SetSpineCampLayer(camp_skelAnim.transform, LayerMask.NameToLayer("NGUI"), 3);
        SpineUtils.SetSpineCampLayer(ef_bottom_skelAnim.transform, LayerMask.NameToLayer("NGUI"), 1);
        SpineUtils.SetSpineCampLayer(ef_back_skelAnim.transform, LayerMask.NameToLayer("NGUI"), 2);
        SpineUtils.SetSpineCampLayer(ef_top_skelAnim.transform, LayerMask.NameToLayer("NGUI"), 4);
        SpineUtils.SetSpineCampLayer(camp_wing_skelAnim.transform, LayerMask.NameToLayer("NGUI"), 5);
        SpineUtils.SetSpineCampLayer(camp_horn_skelAnim.transform, LayerMask.NameToLayer("NGUI"), 6);
        SpineUtils.SetSpineCampLayer(camp_sandglass_skelAnim.transform, LayerMask.NameToLayer("NGUI"), 7);
        SpineUtils.SetSpineCampLayer(ef_side_skelAnim.transform, LayerMask.NameToLayer("NGUI"), 8);
    }

    /// <summary>
    /// Uses the same part order as InitForLobby but on the Default layer, with every number one
    /// lower (0 to 7), so the parts keep the same relative sequence; for example, the base skeleton
    /// gets 2 here and 3 in the lobby.
    /// </summary>
    public void InitForBattle()
    {
        SpineUtils.SetSpineCampLayer(camp_skelAnim.transform, LayerMask.NameToLayer("Default"), 2);
        SpineUtils.SetSpineCampLayer(ef_bottom_skelAnim.transform, LayerMask.NameToLayer("Default"), 0);
        SpineUtils.SetSpineCampLayer(ef_back_skelAnim.transform, LayerMask.NameToLayer("Default"), 1);
        SpineUtils.SetSpineCampLayer(ef_top_skelAnim.transform, LayerMask.NameToLayer("Default"), 3);
        SpineUtils.SetSpineCampLayer(camp_wing_skelAnim.transform, LayerMask.NameToLayer("Default"), 4);
        SpineUtils.SetSpineCampLayer(camp_horn_skelAnim.transform, LayerMask.NameToLayer("Default"), 5);
        SpineUtils.SetSpineCampLayer(camp_sandglass_skelAnim.transform, LayerMask.NameToLayer("Default"), 6);
        SpineUtils.SetSpineCampLayer(ef_side_skelAnim.transform, LayerMask.NameToLayer("Default"), 7);
    }

    /// <summary>
    /// Applies one of six fixed looks, where each higher level keeps or adds overlays and moves
    /// skins up. A level outside 0 to 5 matches no case and changes nothing. Every case sets the
    /// active flag and the skin of every part, hidden ones included, so a hidden overlay already
    /// wears the right skin when a later level shows it.
    /// </summary>
    public void SetSkinLevel(int level)
    {
        switch(level)
        {
            // Level 0 shows bottom, horn and sandglass, hides wing, back, top and side, and every
            // visible part wears its normal skin.
            case 0:    // 기본
                ef_bottom_skelAnim.gameObject.SetActive(true);
                ef_back_skelAnim.gameObject.SetActive(false);
                ef_top_skelAnim.gameObject.SetActive(false);
                camp_wing_skelAnim.gameObject.SetActive(false);
                camp_horn_skelAnim.gameObject.SetActive(true);
                camp_sandglass_skelAnim.gameObject.SetActive(true);
                ef_side_skelAnim.gameObject.SetActive(false);

                SpineUtils.SetSkin(camp_skelAnim, "normal");
                SpineUtils.SetSkin(ef_bottom_skelAnim, "normal");
                SpineUtils.SetSkin(ef_back_skelAnim, "1");
                SpineUtils.SetSkin(ef_top_skelAnim, "1");
                SpineUtils.SetSkin(camp_wing_skelAnim, "1");
                SpineUtils.SetSkin(camp_horn_skelAnim, "normal");
                SpineUtils.SetSkin(camp_sandglass_skelAnim, "normal");
                SpineUtils.SetSkin(ef_side_skelAnim, "1");
                break;

            // Level 1 differs from level 0 only by showing the wing and moving the horn to skin 1.
            case 1:
                ef_bottom_skelAnim.gameObject.SetActive(true);
                ef_back_skelAnim.gameObject.SetActive(false);
                ef_top_skelAnim.gameObject.SetActive(false);
                camp_wing_skelAnim.gameObject.SetActive(true);
                camp_horn_skelAnim.gameObject.SetActive(true);
                camp_sandglass_skelAnim.gameObject.SetActive(true);
                ef_side_skelAnim.gameObject.SetActive(false);

                SpineUtils.SetSkin(camp_skelAnim, "normal");
                SpineUtils.SetSkin(ef_bottom_skelAnim, "normal");
                SpineUtils.SetSkin(ef_back_skelAnim, "1");
                SpineUtils.SetSkin(ef_top_skelAnim, "1");
                SpineUtils.SetSkin(camp_wing_skelAnim, "1");
                SpineUtils.SetSkin(camp_horn_skelAnim, "1");
                SpineUtils.SetSkin(camp_sandglass_skelAnim, "normal");
                SpineUtils.SetSkin(ef_side_skelAnim, "1");
                break;

            // Level 2 is level 1 with the base skeleton switched to skin 2.
            case 2:
                ef_bottom_skelAnim.gameObject.SetActive(true);
                ef_back_skelAnim.gameObject.SetActive(false);
                ef_top_skelAnim.gameObject.SetActive(false);
                camp_wing_skelAnim.gameObject.SetActive(true);
                camp_horn_skelAnim.gameObject.SetActive(true);
                camp_sandglass_skelAnim.gameObject.SetActive(true);
                ef_side_skelAnim.gameObject.SetActive(false);

                SpineUtils.SetSkin(camp_skelAnim, "2");
                SpineUtils.SetSkin(ef_bottom_skelAnim, "normal");
                SpineUtils.SetSkin(ef_back_skelAnim, "1");
                SpineUtils.SetSkin(ef_top_skelAnim, "1");
                SpineUtils.SetSkin(camp_wing_skelAnim, "1");
                SpineUtils.SetSkin(camp_horn_skelAnim, "1");
                SpineUtils.SetSkin(camp_sandglass_skelAnim, "normal");
                SpineUtils.SetSkin(ef_side_skelAnim, "1");
                break;

            // Level 3 shows ef_back with skin 2 and moves bottom to 3, horn to 2 and sandglass to
            // 1.
            case 3:
                ef_bottom_skelAnim.gameObject.SetActive(true);
                ef_back_skelAnim.gameObject.SetActive(true);
                ef_top_skelAnim.gameObject.SetActive(false);
                camp_wing_skelAnim.gameObject.SetActive(true);
                camp_horn_skelAnim.gameObject.SetActive(true);
                camp_sandglass_skelAnim.gameObject.SetActive(true);
                ef_side_skelAnim.gameObject.SetActive(false);

                SpineUtils.SetSkin(camp_skelAnim, "2");
                SpineUtils.SetSkin(ef_bottom_skelAnim, "3");
                SpineUtils.SetSkin(ef_back_skelAnim, "2");
                SpineUtils.SetSkin(ef_top_skelAnim, "1");
                SpineUtils.SetSkin(camp_wing_skelAnim, "1");
                SpineUtils.SetSkin(camp_horn_skelAnim, "2");
                SpineUtils.SetSkin(camp_sandglass_skelAnim, "1");
                SpineUtils.SetSkin(ef_side_skelAnim, "1");
                break;

            // Level 4 also shows ef_top and gives it skin 2.
            case 4:
                ef_bottom_skelAnim.gameObject.SetActive(true);
                ef_back_skelAnim.gameObject.SetActive(true);
                ef_top_skelAnim.gameObject.SetActive(true);
                camp_wing_skelAnim.gameObject.SetActive(true);
                camp_horn_skelAnim.gameObject.SetActive(true);
                camp_sandglass_skelAnim.gameObject.SetActive(true);
                ef_side_skelAnim.gameObject.SetActive(false);

                SpineUtils.SetSkin(camp_skelAnim, "2");
                SpineUtils.SetSkin(ef_bottom_skelAnim, "3");
                SpineUtils.SetSkin(ef_back_skelAnim, "2");
                SpineUtils.SetSkin(ef_top_skelAnim, "2");
                SpineUtils.SetSkin(camp_wing_skelAnim, "1");
                SpineUtils.SetSkin(camp_horn_skelAnim, "2");
                SpineUtils.SetSkin(camp_sandglass_skelAnim, "1");
                SpineUtils.SetSkin(ef_side_skelAnim, "1");
                break;

            // Level 5 shows every overlay, adding ef_side with skin 2.
            case 5:
                ef_bottom_skelAnim.gameObject.SetActive(true);
                ef_back_skelAnim.gameObject.SetActive(true);
                ef_top_skelAnim.gameObject.SetActive(true);
                camp_wing_skelAnim.gameObject.SetActive(true);
                camp_horn_skelAnim.gameObject.SetActive(true);
                camp_sandglass_skelAnim.gameObject.SetActive(true);
                ef_side_skelAnim.gameObject.SetActive(true);

                SpineUtils.SetSkin(camp_skelAnim, "2");
                SpineUtils.SetSkin(ef_bottom_skelAnim, "3");
                SpineUtils.SetSkin(ef_back_skelAnim, "2");
                SpineUtils.SetSkin(ef_top_skelAnim, "2");
                SpineUtils.SetSkin(camp_wing_skelAnim, "1");
                SpineUtils.SetSkin(camp_horn_skelAnim, "2");
                SpineUtils.SetSkin(camp_sandglass_skelAnim, "1");
                SpineUtils.SetSkin(ef_side_skelAnim, "2");
                break;
        }
    }

    /// <summary>
    /// Queues animStr on track 0 of each active overlay with a delay of 0, behind whatever that
    /// track already holds. Overlays that SetSkinLevel hid or that are disabled are skipped, and
    /// the base skeleton is not included.
    /// </summary>
    public void AddAnimation(string animStr, bool loop)
    {
        // isActiveAndEnabled is true only when the component is enabled and its GameObject is
        // active in the hierarchy.
        if(ef_bottom_skelAnim.isActiveAndEnabled)
        {
            ef_bottom_skelAnim.state.AddAnimation(0, animStr, loop, 0);
        }

        if(ef_back_skelAnim.isActiveAndEnabled)
        {
            ef_back_skelAnim.state.AddAnimation(0, animStr, loop, 0);
        }

        if(ef_top_skelAnim.isActiveAndEnabled)
        {
            ef_top_skelAnim.state.AddAnimation(0, animStr, loop, 0);
        }

        if(camp_wing_skelAnim.isActiveAndEnabled)
        {
            camp_wing_skelAnim.state.AddAnimation(0, animStr, loop, 0);
        }

        if(camp_horn_skelAnim.isActiveAndEnabled)
        {
            camp_horn_skelAnim.state.AddAnimation(0, animStr, loop, 0);
        }

        if(camp_sandglass_skelAnim.isActiveAndEnabled)
        {
            camp_sandglass_skelAnim.state.AddAnimation(0, animStr, loop, 0);
        }

        if(ef_side_skelAnim.isActiveAndEnabled)
        {
            ef_side_skelAnim.state.AddAnimation(0, animStr, loop, 0);
        }
    }

    /// <summary>
    /// Replaces the track-0 animation on each active overlay in two passes: first every active
    /// skeleton is reset to its setup pose, then each one starts animStr.
    /// </summary>
    public void SetAnimation(string animStr, bool loop)
    {
        // Resetting to the setup pose clears bone and slot values left by the previous animation
        // that the new one does not key, so every overlay starts from the same base pose.
        if (ef_bottom_skelAnim.isActiveAndEnabled)
        {
            ef_bottom_skelAnim.skeleton.SetToSetupPose();
        }

        if (ef_back_skelAnim.isActiveAndEnabled)
        {
            ef_back_skelAnim.skeleton.SetToSetupPose();
        }

        if (ef_top_skelAnim.isActiveAndEnabled)
        {
            ef_top_skelAnim.skeleton.SetToSetupPose();
        }

        if (camp_wing_skelAnim.isActiveAndEnabled)
        {
            camp_wing_skelAnim.skeleton.SetToSetupPose();
        }

        if (camp_horn_skelAnim.isActiveAndEnabled)
        {
            camp_horn_skelAnim.skeleton.SetToSetupPose();
        }

        if (camp_sandglass_skelAnim.isActiveAndEnabled)
        {
            camp_sandglass_skelAnim.skeleton.SetToSetupPose();
        }

        if (ef_side_skelAnim.isActiveAndEnabled)
        {
            ef_side_skelAnim.skeleton.SetToSetupPose();
        }

        // Spine's SetAnimation starts animStr at once and drops queued entries, so anything queued
        // earlier with AddAnimation is discarded.
        if (ef_bottom_skelAnim.isActiveAndEnabled)
        {
            ef_bottom_skelAnim.state.SetAnimation(0, animStr, loop);
        }

        if (ef_back_skelAnim.isActiveAndEnabled)
        {
            ef_back_skelAnim.state.SetAnimation(0, animStr, loop);
        }

        if (ef_top_skelAnim.isActiveAndEnabled)
        {
            ef_top_skelAnim.state.SetAnimation(0, animStr, loop);
        }

        if (camp_wing_skelAnim.isActiveAndEnabled)
        {
            camp_wing_skelAnim.state.SetAnimation(0, animStr, loop);
        }

        if (camp_horn_skelAnim.isActiveAndEnabled)
        {
            camp_horn_skelAnim.state.SetAnimation(0, animStr, loop);
        }

        if (camp_sandglass_skelAnim.isActiveAndEnabled)
        {
            camp_sandglass_skelAnim.state.SetAnimation(0, animStr, loop);
        }

        if (ef_side_skelAnim.isActiveAndEnabled)
        {
            ef_side_skelAnim.state.SetAnimation(0, animStr, loop);
        }
    }

    /// <summary>
    /// These methods take no parameters, and each applies one fixed level through SetSkinLevel: 0
    /// here, 1 to 5 in the methods below.
    /// </summary>
    public void OnButtonClick0()
    {
        SetSkinLevel(0);
    }

    public void OnButtonClick1()
    {
        SetSkinLevel(1);
    }

    public void OnButtonClick2()
    {
        SetSkinLevel(2);
    }

    public void OnButtonClick3()
    {
        SetSkinLevel(3);
    }

    public void OnButtonClick4()
    {
        SetSkinLevel(4);
    }

    public void OnButtonClick5()
    {
        SetSkinLevel(5);
    }

}
