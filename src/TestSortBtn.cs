/*
 * Sets CharSettingManager's sort type to this button's type and rebuilds the shown characters by
 * destroying and showing them again. Only Atk and Hp do this; other types do nothing.
 */
using UnityEngine;

public class TestSortBtn : MonoBehaviour
{
    public SortType type;

    public void TestSort()
    {
        switch (type)
        {
            case SortType.Atk:
                CharSettingManager.instance.SortType = type;
                CharSettingManager.instance.DestroyChars();
                CharSettingManager.instance.ShowChars();
                break;

            case SortType.Hp:
                CharSettingManager.instance.SortType = type;
                CharSettingManager.instance.DestroyChars();
                CharSettingManager.instance.ShowChars();
                break;
        }


    }
}
