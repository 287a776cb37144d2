/*
 * Fills two title/content text pairs from an about text and an interests text. All four fields are
 * cleared first, so text from an earlier call never remains.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIAbout 
{
    public Text TextTitleAbout;
    public Text TextContentAbout;
    public Text TextTitleInterestes;
    public Text TextContentInterestes;

    public void Add(string about, string interestes)
    {
        TextTitleAbout.text = string.Empty;
        TextContentAbout.text = string.Empty;
        TextTitleInterestes.text = string.Empty;
        TextContentInterestes.text = string.Empty;

        // With no about text, the interests move up into the first pair and the second pair stays
        // blank. With both texts empty, all four fields stay blank.
        if(string.IsNullOrEmpty(about))
        {
            if (!string.IsNullOrEmpty(interestes))
            {
                TextTitleAbout.text = "INTERESTES";
                TextContentAbout.text = interestes;
                return;
            }
        }
        else
        {
            TextTitleAbout.text = "ABOUT ME";
            TextContentAbout.text = about;
        }

        // Reached when about is set, or when both texts are empty.
        if (!string.IsNullOrEmpty(interestes))
        {
            TextTitleInterestes.text = "INTERESTES";
            TextContentInterestes.text = interestes;
        }
    }
}
