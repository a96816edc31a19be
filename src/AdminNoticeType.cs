/*
 * Categories of administrator notice, with None as the zero default.
 */
using UnityEngine;

[System.Serializable]
public enum AdminNoticeType
{
    None,
    Normal,
    Emergency,
    Event,
}
