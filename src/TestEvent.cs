/*
 * Unity component whose OnPress method is empty, so calling it does nothing.
 */
using UnityEngine;

public class TestEvent : MonoBehaviour {

    public void OnPress()
    {
    }

}
