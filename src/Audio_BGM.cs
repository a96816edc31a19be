/*
 * Background music sources assigned in the inspector, one for the lobby and one for stages.
 */
using System;
using UnityEngine;

[Serializable]
public struct Audio_BGM
{
    public AudioSource                                      Lobby;
    public AudioSource                                      Stage;
}
