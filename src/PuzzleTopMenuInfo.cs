/*
 * Holds references to the top menu labels for stage, gold, cash and four item values, reached
 * through a static instance.
 */
using UnityEngine;

public class PuzzleTopMenuInfo : MonoBehaviour
{
    public static PuzzleTopMenuInfo instance;

    public UILabel LabelStageNum;
    public UILabel LabelGoldValue;
    public UILabel LabelCashValue;
    public UILabel LabelGetItem1;
    public UILabel LabelGetItem2;
    public UILabel LabelGetItem3;
    public UILabel LabelGetItem4;

    /// <summary>
    /// The first instance to wake becomes the singleton, and any later one destroys its own
    /// GameObject.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
    }

    // Start is called before the first frame update
    private void Start()
    {

    }
}
