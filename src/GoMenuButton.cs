/*
 * Button handler that asks MenuManager to show the menu, passing this button's parent object.
 */
using UnityEngine;

public class GoMenuButton : MonoBehaviour
{
    public void GoMenu()
    {
        MenuManager.instance.ShowMenuManager(gameObject.transform.parent.gameObject);
    }

}
