/*
 * A single letter button on the spelling board. Active shows a letter; LockBtn and Get both grey
 * the button out and disable it, and Get also returns the letter.
 */
using UnityEngine;
using UnityEngine.UI;
public class Character : MonoBehaviour {
    public Button Btn;
    public Text Text;
    public char character;

    public void Active(char str)
    {
        character = str;
        Text.text = character.ToString();
        gameObject.SetActive(true);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void LockBtn()
    {
        Btn.interactable = false;
        Text.color = new Color32(184,184,184,255);
    }

    public char Get()
    {
        Btn.interactable = false;
        Text.color = new Color32(184, 184, 184, 255);
        return character;
    }
}
