using UnityEngine;

/// <summary>
/// Holder of the "CharUI" pool: hit, skill and font effects shown in the UI go back under its
/// transform.
/// </summary>
public class Pool_CharUI : MonoBehaviour
{
    public static Pool_CharUI instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
