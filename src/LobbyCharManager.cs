using System.Collections.Generic;
using MEC;
using UnityEngine;

/// <summary>
/// The lobby scene behind the menu: the heroes of the current deck standing idle in a row, and the
/// camp dressed for its upgrade level.
/// </summary>
public class LobbyCharManager : MonoBehaviour
{
    public static LobbyCharManager instance;

    public CampSkinUtils campSkinUtils;

    public Transform lobbyCharParentTr;

    // The first hero stands at lobbyCharStartPosX and each next one lobbyCharIntervalX further.
    public float lobbyCharStartPosX = -300f;
    public float lobbyCharIntervalX = 150f;

    private List<GameObject> _lobbyCharList = new List<GameObject>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Removes the heroes shown and shows the deck again, so a changed deck or camp level shows.
    /// The "ShowLobbyChars" tag lets a battle start stop it by name.
    /// </summary>
    public void ReSpawnLobbyChars()
    {
        DespwanLobbyChars();
        Timing.RunCoroutine(_ShowLobbyChars(), "ShowLobbyChars");
    }

    IEnumerator<float> _ShowLobbyChars()
    {
        while (!GameData.instance || !GameData.instance.isReady)
        {
            yield return Timing.WaitForOneFrame;
        }

        campSkinUtils.InitForLobby();
        campSkinUtils.SetSkinLevel(CampUpgradeTable.instance.GetCurrentCampLevel());

        List<string> team = GameData.instance.GetCurrentTeamExceptNone();
        for (int i = 0; i < team.Count; i++)
        {
            GD_Char gd_char = GameData.instance.GetGDCharFromObjectId(team[i]);
            Vector3 pos = new Vector3(lobbyCharStartPosX + lobbyCharIntervalX * i, 0f, 0f);
            GameObject go = SpineUtils.SpawnChar(MyStrings.GetAnimCharId(gd_char.CharId), lobbyCharParentTr, pos, SpineUtils.spineCharScaleInLobby, SpineUtils.nguiLayer);

            // A lobby hero only stands idle; its battle behaviour stays off.
            CharBase charBase = go.GetComponent<CharBase>();
            if (charBase != null)
            {
                charBase.enabled = false;
            }
            SpineUtils.SetIdleHighAnimIfPossible(go);

            _lobbyCharList.Add(go);

            // One hero a frame, so a large deck does not stall the menu.
            yield return Timing.WaitForOneFrame;
        }
    }

    public void DespwanLobbyChars()
    {
        Timing.KillCoroutines("ShowLobbyChars");

        for (int i = 0; i < _lobbyCharList.Count; i++)
        {
            if (_lobbyCharList[i] != null)
            {
                Destroy(_lobbyCharList[i]);
            }
        }
        _lobbyCharList.Clear();
    }
}
