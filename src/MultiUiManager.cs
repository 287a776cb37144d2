using System;
using UnityEngine.UI;

/// <summary>
/// The opponent's side of a multiplayer round: the opponent's score and its text.
/// </summary>
public class MultiUiManager : SingletonMono<MultiUiManager>
{
    [Serializable]
    public class UI
    {
        public Text scoreTxt;
    }

    public UI ui = new UI();

    private int _score;

    public int Score
    {
        get { return _score; }
        set
        {
            _score = value;
            ui.scoreTxt.text = _score.ToString();
        }
    }
}
