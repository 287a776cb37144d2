/*
 * Login methods by integer value; None is zero, the enum's default.
 */
using UnityEngine;

public enum LoginType
{
    None = 0,
    DeviceLogin = 1,
    FacebookLogin = 2
}
