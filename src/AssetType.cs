/*
 * Asset categories; None is zero, the default of an unset field.
 */
using System;
using UnityEngine;

public enum AssetType
{
    None,
    DB,
    UI,
    Char,
    Eff,
    Bg,
}
