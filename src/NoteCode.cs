/*
 * Holds a writable list of accepted code strings plus a separate unlock-all code string.
 */
using UnityEngine;
using System.Collections.Generic;

public static class NoteCode {

	public static List<string> Code = new List<string>()
	{
		"vietnamvodich",
		"wearevietnam",
		"sunrisecode",
		"excalibur",
		"rivergate",
		"goldenbell",
		"zalvevik",
        "facedance",
        "crazygame",

    };

	public static string UnlockAll = "unlockall123";

}
