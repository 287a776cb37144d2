/*
 * Kinds of zone; None comes first, so it is the enum's default value.
 */
using UnityEngine;

public enum ZoneType {
    None,
    ZoneIncrease,
    ZoneDecrease,
    ZoneTop,
    ZoneCrazy
}
