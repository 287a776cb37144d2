/*
 * Three region choices; SameCountry is zero and so the default value.
 */
using UnityEngine;

public enum RegionType
{
    SameCountry,
    SameTwilio,
    Global,
}
