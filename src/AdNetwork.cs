/*
 * Ad network choices valued 0 and 1, plus Random fixed at 100.
 */
using UnityEngine;

public enum AdNetwork {
	Admob,
	Appodeal,

	Random = 100
}
