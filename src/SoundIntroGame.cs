/*
 * Plays the countdown or game-start sound through the shared SoundManager, one method per sound.
 */
using UnityEngine;

public class SoundIntroGame : MonoBehaviour {

	public void CountDown()
    {
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.count_down);
    }

    public void StartGame()
    {
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.start_game);

    }
}
