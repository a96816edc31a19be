/*
 * Origin of a call; None is zero and PeriodShopLinkPopup is one.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum CallLocation
{
    None,
    PeriodShopLinkPopup
}
