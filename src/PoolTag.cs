/*
 * String names for object pools; FxTouch's stored value differs from its field name.
 */
using UnityEngine;

public class PoolTag {
	public static string Audio = "Audio";
	public static string Score = "Score";
	public static string SFX = "SFX";
	public static string FaceAction = "FaceAction";

	public static string FxTouch = "FX_Touch";
}
