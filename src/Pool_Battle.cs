/*
 * Keeps the first Pool_Battle to run Awake as the shared instance.
 */
using UnityEngine;

public class Pool_Battle : MonoBehaviour
{
    public static Pool_Battle instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
