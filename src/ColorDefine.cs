/*
 * Shared UI colours in three groups (component, disc name and mode button), each with four shades.
 * Channels are written as 0–255 values divided by 255 to give Unity's 0–1 range, and the
 * three-argument constructor leaves alpha at 1. The fields are static but writable, so an
 * assignment changes the colour everywhere it is read.
 */
using UnityEngine;

public static class ColorDefine
{
	public static Color COMPONENT_PINK = new Color (240f / 255f, 62f / 255f, 183f / 255f);
	public static Color COMPONENT_GREEN = new Color (122f / 255f, 197f / 255f, 32f / 255f);
	public static Color COMPONENT_BLUE = new Color (25f / 255f, 186f / 255f, 210f / 255f);
	public static Color COMPONENT_YELLOW = new Color (231f / 255f, 182f / 255f, 0);

	public static Color DISC_NAME_PINK = new Color (124f / 255f, 0, 120f / 255f);
	public static Color DISC_NAME_GREEN = new Color (0, 130f / 255f, 28f / 255f);
	public static Color DISC_NAME_BLUE = new Color (23f / 255f, 131f / 255f, 126f / 255f);
	public static Color DISC_NAME_YELLOW = new Color (112f / 255f, 54f / 255f, 0);

	public static Color MODE_BUTTON_GREEN = new Color (154f / 255f, 229f / 255f, 64f / 255f);
	public static Color MODE_BUTTON_BLUE = new Color (45f / 255f, 210f /255f, 234f / 255f);
	public static Color MODE_BUTTON_RED = new Color (251f / 255f, 59f / 255f, 188f / 255f);
	public static Color MODE_BUTTON_BROWN = new Color (249f / 255f, 196f / 255f, 0);

}
