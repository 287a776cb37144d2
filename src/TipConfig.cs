/*
 * Keeps a fixed list of eleven user-facing tip strings in one static array; the class holds no
 * logic of its own.
 */
using UnityEngine;

public static class TipConfig
{
    /// <summary>
    /// Entries are addressed by index 0 to 10, and quotes inside them are escaped with backslashes.
    /// </summary>
    public static string[] TIPS = new string[]
        {
            "Studies have shown that if you have a cool or funny face as your profile picture, people will like you more and you will get more matches!",
            "Remember to smile and say \"Hello!\" once you are in a match.",
            "Try our filters to look more beautiful!",
            "People who have more 'Likes' tend to get matched more often.",
            "Remember to report any users who show obscene content. Let's keep this place safe together.",
            "Come back every day to unlock our daily gifts!",
            "Our matches are random. But if you want to only match with men or women, visit our shop and get some coins!",
            "You have the right to say \"No\" to boring people.",
            "Share something about yourself in your Bio to get a lot more matches. Everyone wants to chat with an interesting person.",
            "Try practising your FaceDance moves in Solo mode and then Challenge other people to show you are the best!",
            "Be patient... we are finding a match for you"
        };
}
