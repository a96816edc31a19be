/*
 * Switches the laboratory to this button's cat and rebuilds its menus.
 */
using UnityEngine;

public class LabCatButton : MonoBehaviour
{
    public BuffCat buffCat;

    public void ShowLaboratoryCatMenu()
    {
        // Clicking the cat that is already selected does nothing, not even the sound. Otherwise
        // the old menus are destroyed before LabBuffCat changes, then rebuilt for the new cat.
        if(LaboratoryManager.instance.LabBuffCat == buffCat)
        {
            return;
        }
        LaboratoryManager.instance.DestroyLaboratoryMenus();
        LaboratoryManager.instance.LabBuffCat = buffCat;
        LaboratoryManager.instance.ShowLaboratoryMenus();

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
    }
}
