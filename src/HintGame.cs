/*
 * Shows the hint panel for the chosen game and keeps MainManager in SelectGame until onCloseClick
 * sets it back to Main.
 */
using Zalvevik.Common.Popup;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HintGame : ClosePanel
{
    public GameObject faceDanceObj;
    public GameObject drawFaceObj;
    public void Init(int index)
    {
        MainManager.Instance.gameState = MainManager.GameState.SelectGame;
        // Only index 0 (face dance) and index 3 (draw face) have panels. Any other index logs an
        // error and leaves both panels unchanged while the state is already SelectGame.
        switch (index)
        {
            case 0:

                faceDanceObj.gameObject.SetActive(true);
                drawFaceObj.gameObject.SetActive(false);
                break;
            case 3:
                faceDanceObj.gameObject.SetActive(false);
                drawFaceObj.gameObject.SetActive(true);
                break;

            default:
                Debug.LogError("not found game index !!!!!!!!!");
                break;
        }
    }

    public override void onCloseClick()
    {
        base.onCloseClick();
        MainManager.Instance.gameState = MainManager.GameState.Main;
    }
}
