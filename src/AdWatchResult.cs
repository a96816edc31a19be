/*
 * Three outcomes of watching an ad: success, failure or skip.
 */
using UnityEngine;

public enum AdWatchResult
{
    Success,
    Fail,
    Skip,
}
