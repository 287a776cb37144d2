/*
 * Sets the text's font size each time it is enabled: 63 for Vietnamese, 52 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckSizeLocation : MonoBehaviour {
	public Text txt;

	void OnEnable()
	{
		if(SGLocalizationManager.language == Language.Vietnamese)
		{
			txt.fontSize = 63;
		}else{
			txt.fontSize = 52;

		}
	}
}
