/*
 * Enumerates three tracked face units; COUNT, valued 3, gives their number.
 */
using UnityEngine;

public  enum ActionUnit
    {
        MOUTH,
        LEFT_EYEBROW,
        RIGHT_EYEBROW,
        COUNT
    }
