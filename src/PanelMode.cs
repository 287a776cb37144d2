/*
 * Popup for picking a game mode. Each of the two choice buttons stores Classic or Endless in
 * GameManager, updates the mode sprite on the scroll menu's button and closes the popup through
 * PanelManager by the name "PanelMode", which must be the name it was loaded under.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMode : PanelObject
{
    public Button BtnClassic;
    public Button BtnEndless;
    public Button BtnClose;
    public Button BtnCloseBg;

    private void OnEnable()
    {
        ZalvevikButton.ZalvevikAddListener(BtnClassic, BtnClassic_Click);        
        ZalvevikButton.ZalvevikAddListener(BtnEndless, BtnEndless_Click);        
        ZalvevikButton.ZalvevikAddListener(BtnClose, BtnClose_Click);        
        // The background button closes the popup the same way as the close button.
        ZalvevikButton.ZalvevikAddListener(BtnCloseBg, BtnClose_Click);
    }

    private void BtnClassic_Click()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        SingletonMono<GameManager>.Instance.CurrentMode = CurrentMode.Classic;
        // The sprite is picked by the mode's enum value, so ListSpriteMode must follow the enum
        // order.
        VerticleScrollManager.Instance.BtnEndless.image.sprite = VerticleScrollManager.Instance.ListSpriteMode[(int)SingletonMono<GameManager>.Instance.CurrentMode];
        MenuManager.Instance.PanelManager.UnLoadPanel("PanelMode");
    }

    private void BtnEndless_Click()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        SingletonMono<GameManager>.Instance.CurrentMode = CurrentMode.Endless;
        VerticleScrollManager.Instance.BtnEndless.image.sprite = VerticleScrollManager.Instance.ListSpriteMode[(int)SingletonMono<GameManager>.Instance.CurrentMode];
        MenuManager.Instance.PanelManager.UnLoadPanel("PanelMode");
    }

    public void BtnClose_Click()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        MenuManager.Instance.PanelManager.UnLoadPanel("PanelMode");
    }
}
