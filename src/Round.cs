using UnityEngine;

/// <summary>
/// Three fixed rounds; extra rounds need new entries here.
/// </summary>
public enum Round
{
	Round1,
	Round2,
	Round3,
}
