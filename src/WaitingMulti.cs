/*
 * Fills a multiplayer waiting screen with both players' names. Once a second, it swaps each
 * loading animation for that player's avatar as soon as the texture exists, and updates a
 * countdown line with animated dots. Both repeating calls stop on their own and are cancelled when
 * the component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitingMulti : MonoBehaviour {

    public RawImage imgAvatarMe;
    public RawImage imgAvaterOpponent;
    public Text txtNameMe;
    public Text txtNameOpponent;
    public GameObject animLoadingMe;
    public GameObject animLoadingOpponent;
    
    private int dotText;
    public Text txtWaiting;
    /// <summary>
    /// The first tick fires immediately and decrements first, so the text shows 29 s down to 0 s.
    /// </summary>
    private int timeCount = 30;

    // Use this for initialization
    void Start() {
        txtNameMe.text = FaceDanceManager.me.name;
        txtNameOpponent.text = FaceDanceManager.opponent.name;
        animLoadingMe.gameObject.SetActive(true);
        animLoadingOpponent.gameObject.SetActive(true);
        InvokeRepeating("RunTimeText", 0, 1);
        InvokeRepeating("LoadAvatar", 0, 1);
    }

    /// <summary>
    /// Polling stops only when both textures are present; the activeSelf checks keep each texture
    /// from being assigned again.
    /// </summary>
    void LoadAvatar() {
        if (FaceDanceManager.me.imgFDChallenger != null && animLoadingMe.activeSelf) {
            animLoadingMe.gameObject.SetActive(false);
            imgAvatarMe.texture = FaceDanceManager.me.imgFDChallenger;
        }
        if (FaceDanceManager.opponent.imgFDChallenger != null && animLoadingOpponent.activeSelf) {
            animLoadingOpponent.gameObject.SetActive(false);
            imgAvaterOpponent.texture = FaceDanceManager.opponent.imgFDChallenger;
        }
        if (FaceDanceManager.me.imgFDChallenger != null && FaceDanceManager.opponent.imgFDChallenger != null) {
            CancelInvoke("LoadAvatar");
        }
    }

    void RunTimeText() {
        timeCount--;
        txtWaiting.text = SGLocalizationManager.GetString("WAIT_PLAYER") + RunDotText() + " (" + timeCount.ToString() + "s)";
        if (timeCount <= 0) {
            timeCount = 0;            
            CancelInvoke("RunTimeText");
        }
    }

    /// <summary>
    /// Returns the current number of dots, then advances it, so calls give 0, 1, 2, 3, 4, then 0
    /// again.
    /// </summary>
    private string RunDotText() {
        string _str = string.Empty;
        for (int i = 0; i < dotText; i++) {
            _str += ".";
        }
        dotText++;
        if (dotText > 4) {
            dotText = 0;
        }
        return _str;
    }

    void OnDisable() {
        CancelInvoke("RunTimeText");
        CancelInvoke("LoadAvatar");
    }
}
