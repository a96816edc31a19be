using UnityEngine;

public class StageStartEffect : MonoBehaviour
{
    public UILabel stageNumLabel;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Sets the banner text. The start sound plays 0.8 s later.
    /// </summary>
    public void SetStageStartEffect(string stageNumText)
    {
        stageNumLabel.text = stageNumText;
        MEC.Timing.RunCoroutine(SoundManager.instance._DelayedPlayUISFX(UISoundType.sfx_battle_start_1, 0.8f));
    }
}
