/*
 * Target platforms as integers; None is -1, which keeps Android at zero.
 */
using UnityEngine;

public enum Platform
{
    None = -1,

    Android = 0,
    iOS = 1
}
