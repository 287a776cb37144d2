/*
 * Four swipe directions, numbered 0 to 3 in the declared order.
 */
using UnityEngine;

public enum Swipe
{
    up,
    down,
    right,
    left
}
