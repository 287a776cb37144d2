/*
 * Points for each hit grade, from 50 for perfect down to 0 for a miss, in steps of 10.
 */
using UnityEngine;

public class ValueDefine {

	public const int PERFECT_SCORE = 50;
	public const int EXCELLENT_SCORE = 40;
	public const int GREAT_SCORE = 30;
	public const int COOL_SCORE = 20;
	public const int OK_SCORE = 10;
	public const int MISS_SCORE = 0;
}
