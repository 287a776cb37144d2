/*
 * Gender search choices; both is 10, while female and male are 0 and 1.
 */
using UnityEngine;

public enum SearchGender
{
    both = 10,
    female = 0,
    male = 1
}
