/*
 * Exposes the first awakened Pool_UI statically, as the parent for despawned UI items.
 */
using UnityEngine;

public class Pool_UI : MonoBehaviour
{
    public static Pool_UI instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
