/*
 * Holds the multi-player view's references: ready controls and checks, the opponent-quit object,
 * both players' avatars, names and scores, win and lose objects for each side, and the add-friend
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct UIMulti{
	public Button tryReadyBtn;
	public GameObject checkReadyMe;
	public GameObject checkReadyOpponent;
	public GameObject opponentQuit;
    public GameObject checkReadyButton;
    public Image avartarMe;
    public Image avartarOpponent;
    public Text nameMeTxt;
	public Text nameOpponentTxt;
	public Text scoreMeTxt;
	public Text scoreOpponentTxt;
	public GameObject winMe;
	public GameObject winOpponent;
	public GameObject loseMe;
	public GameObject loseOpponent;
    public Button addFriendBtn;
}
