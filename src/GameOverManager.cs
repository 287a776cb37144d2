using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The solo result screen (Score scene): the round's score and the song's best, a share button
/// once the round's video is saved, and the way home to the menu.
/// </summary>
public class GameOverManager : SingletonMono<GameOverManager>
{
    public GameObject panel;
    public Text scoreTxt;
    public Text bestScoreTxt;
    public GameObject shareVideoBtn;

    /// <summary>
    /// Shows the result of the round just played and keeps the song's best score.
    /// </summary>
    public void Active()
    {
        int best = GameValue.Score;
        if (GameManager.CurrentSong != null)
        {
            string key = SaveTag.SONG_BESTSCORE + GameManager.CurrentSong.Filename;
            best = Mathf.Max(best, DataManager.GetInt(key, 0));
            DataManager.SetInt(key, best);
            GameManager.CurrentSong.BestScore = best;
        }
        scoreTxt.text = GameValue.Score.ToString();
        bestScoreTxt.text = best.ToString();
        shareVideoBtn.SetActive(false);
        panel.SetActive(true);
    }

    /// <summary>
    /// The round's recording has been saved, so it can be shared.
    /// </summary>
    public void videoRecordResult()
    {
        shareVideoBtn.SetActive(true);
    }

    public void onHome()
    {
        GameManager.isBackFromGameOver = true;
        GameManager.CurrentScene = GameScene.MENU;
        SceneManager.LoadScene("Menu");
    }
}
