using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Finds the player's country: the English name of the device's region, or "Unknown" when the
/// device has none.
/// </summary>
public class DetectRegion : MonoBehaviour
{
    [HideInInspector]
    public string regionLocation = string.Empty;

    public IEnumerator DetectedCountry(Action onDetected)
    {
        yield return null;
        string region = string.Empty;
        try
        {
            region = RegionInfo.CurrentRegion.EnglishName;
        }
        catch (ArgumentException)
        {
            region = string.Empty;
        }
        regionLocation = string.IsNullOrEmpty(region) ? "Unknown" : region;
        if (onDetected != null)
        {
            onDetected();
        }
    }
}
