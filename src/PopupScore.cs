/*
 * A score panel that stays hidden until ShowResult fills in the scores. Play Again hides the panel
 * and runs the given action once, and Back ends the game through the manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PopupScore : MonoBehaviour {
    public Text TextScore, TextHighScore;
    public Button BtnPlayAgain, BtnBack;

	public void Start () {
        gameObject.SetActive(false);
        BtnBack.onClick.RemoveAllListeners();
        BtnBack.onClick.AddListener(BtnExit_Click);
    }

    public void ShowResult(int score, int highscore, System.Action action = null)
    {
        gameObject.SetActive(true);
        TextScore.text = score.ToString();
        TextHighScore.text = "Best Score: " + highscore.ToString();

        // Clearing the listeners first keeps repeated results from stacking handlers.
        BtnPlayAgain.onClick.RemoveAllListeners();
        BtnPlayAgain.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            if (action != null)
            {
                action();
                action = null;
            }
        });
    }

    public void BtnExit_Click()
    {
        SchoolCheaterManager.Instance.KillGame();
    }
}
