/*
 * Shows the player's avatar, level, rank title and experience bar, read from the
 * GameSparksLoginManager singleton's userinfo. OnEnable refreshes all of them each time the object
 * becomes active. LoadAvatar is subscribed in Start and removed in OnDestroy, and swaps only the
 * sprite when the manager raises OnActionLoadMyAvatar. The avatar button spawns the upload object
 * and opens the "Login" panel through whichever of MenuManager or OnlineManager is present.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelUser : MonoBehaviour
{

    public Image ImgAvatar;
    public Image Exp;
    public Text TextLv;
    public Text TextRank;
    public Button BtnAvatar;
    public GameObject GOUpload;

    // Use this for initialization
    void Start()
    {
        // Paired with the removal in OnDestroy so the manager never calls back into a destroyed
        // header.
        SingletonPersistent<GameSparksLoginManager>.Instance.OnActionLoadMyAvatar += LoadAvatar;
        ZalvevikButton.ZalvevikAddListener(BtnAvatar, BtnAvatar_CLick);
    }
    private void OnEnable()
    {
        if (SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.avartar != null)
        {
            ImgAvatar.sprite = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.avartar;
        }
        int level = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userInfoLevel.level;
        long curren_exp = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userInfoLevel.current_exp;
        // TextRank is set only when level equals an entry of rank_level, and the last match wins;
        // between ranked levels the text keeps whatever it showed before.
        for (int i = 0; i < SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userInfoLevel.rank_level.Count; i++)
        {
            if (SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userInfoLevel.rank_level[i] == level)
            {
                TextRank.text = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userInfoLevel.rank_title[i];
            }
        }
        TextLv.text = level.ToString();
        // list_level[level - 1] is the experience needed for the current level, so level must be
        // between 1 and the list's count. The float cast avoids integer division: 50 of 200 fills
        // 0.25.
        Exp.fillAmount = (float)curren_exp / SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userInfoLevel.list_level[level - 1];
       

    }
    void LoadAvatar()
    {
        if (SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.avartar != null)
        {
            ImgAvatar.sprite = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.avartar;
        }
    }

    private void OnDestroy()
    {
        SingletonPersistent<GameSparksLoginManager>.Instance.OnActionLoadMyAvatar -= LoadAvatar;
    }

    void BtnAvatar_CLick()
    {
       
        GameObject go= Instantiate(GOUpload, transform.position, Quaternion.identity);
        // MenuManager is preferred; if neither manager exists, the spawned object is created but
        // no panel opens.
        if (!SingletonMono<MenuManager>.IsNull ())
        {
            SingletonMono<MenuManager>.Instance.GOUpload = go;
            SingletonMono<MenuManager>.Instance.PanelManager.LoadPanel("Login", SingletonMono<MenuManager>.Instance.PanelManager.ListParent[0], true, null);
        }
        else if(OnlineManager.Instance!=null)
        {
            OnlineManager.Instance.GOUpload = go;
            OnlineManager.Instance.PanelManager.LoadPanel("Login", OnlineManager.Instance.PanelManager.ListParent[0], true, null);   
        }
        
    }
}
