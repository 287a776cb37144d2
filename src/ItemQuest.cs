/*
 * Displays one quest row and lets the player claim its reward. UpdateReward fills the row from a
 * CurrentQuest: background, tick, button state and which reward icon shows. GetReward, attached to
 * the reward button in Start, grants the reward and marks matching entries in GameManager's quest
 * list as claimed. It then gives the row its claimed look and saves the quest list and spin total
 * to PlayerPrefs. UpdateReward has to run before any click, because it sets current_quest and
 * TypeQuest and is the only place that enables the button.
 */
using GameSparks.Core;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
public class ItemQuest : MonoBehaviour
{
    /// <summary>
    /// Last data passed to UpdateReward; GetReward reads value_reward from its inner quest, so a
    /// click before UpdateReward has nothing to read.
    /// </summary>
    public CurrentQuest current_quest;
    public Image ImgBg;
    public Toggle ToggleTick;
    public Button BtnReward;
    public GameObject GORewardCoin;
    public GameObject GORewardHeart;
    public GameObject GORewardSpin;
    public Text TextContent;
    public Text TextRewardCoin;
    public Text TextRewardHeart;
    public Text TextRewardSpin;
    /// <summary>
    /// Index 0 is the background for an unclaimed quest, index 1 for a claimed one.
    /// </summary>
    public Sprite[] SpriteBG;
    /// <summary>
    /// Read in pairs by ChangeStyleBtn: entries 0 and 1 give the claimable style, 2 and 3 the style
    /// used while the button is disabled, so at least four sprites are needed.
    /// </summary>
    public Sprite[] ListSpriteBtnSpin;
    public AnimButton AnimBtnSpin;
    /// <summary>
    /// Copied from the quest in UpdateReward; it picks the grant branch below and which list
    /// entries get flagged as claimed.
    /// </summary>
    public ListTypeQuest TypeQuest;

    // Use this for initialization
    void Start()
    {
        ZalvevikButton.ZalvevikAddListener(BtnReward, GetReward);
    }
    void GetReward()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        // The branch follows the quest type, not type_reward. For example, QUEST_2 adds coins and
        // spawns the coin effect, heart quests call IncreaseHeart (which saves hearts itself), and
        // spin quests add value_reward to total_spin in memory. A type without a case grants
        // nothing but is still marked claimed below.
        switch (TypeQuest)
        {
           
            case ListTypeQuest.QUEST_1_15K_ENDLESS_HEART:
                SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userInfoHeart.IncreaseHeart(current_quest.current_quest.value_reward);
                break;
            case ListTypeQuest.QUEST_2_FIRST_LOGIN_FB_COIN:
                SingletonMono<CoinManager>.Instance.AddCoin(current_quest.current_quest.value_reward, false);
                Instantiate(SingletonMono<MenuManager>.Instance.coinFX);
                break;
            case ListTypeQuest.QUEST_3_EVERYDAY_LOGIN_SPIN:
                SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin + current_quest.current_quest.value_reward;
                break;
            case ListTypeQuest.QUEST_4_REWARD_VIDEO_SPIN:
                SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin + current_quest.current_quest.value_reward;
                break;
            case ListTypeQuest.QUEST_5_COMBO_WIN_3_MUTI_SPIN:
                SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin + current_quest.current_quest.value_reward;
                break;
            case ListTypeQuest.QUEST_6_ADD_FRIEND_SPIN:
                SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin + current_quest.current_quest.value_reward;
                break;
            case ListTypeQuest.QUEST_7_CHAT_HEART:
                SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userInfoHeart.IncreaseHeart(current_quest.current_quest.value_reward);
                break;
            case ListTypeQuest.QUEST_8_BUY_FILLTER_HEART:
                SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.userInfoHeart.IncreaseHeart(current_quest.current_quest.value_reward);
                break;
            case ListTypeQuest.QUEST_9_SHARE_VIDEO_SPIN:
                SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin = SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin + current_quest.current_quest.value_reward;
                break;
        }

        // Every entry whose quest has this type is flagged, not only the object this row shows, so
        // two entries of one type are claimed together.
        for (int i = 0; i < SingletonMono<GameManager>.Instance.list_current_quest.Count; i++)
        {
            if (SingletonMono<GameManager>.Instance.list_current_quest[i].current_quest.list_type == TypeQuest)
            {
                SingletonMono<GameManager>.Instance.list_current_quest[i].is_get_reward = true;
            }
        }
        // Same look UpdateReward gives an already claimed quest; disabling the button stops a
        // second claim before the row is refreshed.
        ImgBg.sprite = SpriteBG[1];
        BtnReward.GetComponent<AnimButton>().MoveDown();
        BtnReward.interactable = false;
        AnimBtnSpin.ChangeStyleBtn(ListSpriteBtnSpin[2], ListSpriteBtnSpin[3]);
        // Saved after the flags are set so the claim survives a restart; the spin total is saved
        // separately because the spin cases only change it in memory.
        PlayerPrefs.SetString("KEY_DATA_LIST_CURRENT_QUEST", JsonConvert.SerializeObject(SingletonMono<GameManager>.Instance.list_current_quest));
        PlayerPrefs.SetInt("KEY_DATA_TOTAL_SPIN", SingletonPersistent<GameSparksLoginManager>.Instance.userinfo.total_spin);
    }
    public void UpdateReward(CurrentQuest data)
    {
        current_quest = data;
        // The row starts disabled with the inactive style. Only an unclaimed, complete quest is
        // re-enabled below; an unclaimed, incomplete one is moved up but stays disabled.
        ToggleTick.isOn = data.is_complete;
        // The enum name of the quest type is used as the localization key.
        TextContent.text = SGLocalizationManager.GetString(data.current_quest.list_type.ToString());
        BtnReward.interactable = false;
        AnimBtnSpin.ChangeStyleBtn(ListSpriteBtnSpin[2], ListSpriteBtnSpin[3]);
        TypeQuest = data.current_quest.list_type;
        if (data.is_get_reward)
        {
            ImgBg.sprite = SpriteBG[1];
            BtnReward.GetComponent<AnimButton>().MoveDown();
        }
        else
        {
            ImgBg.sprite = SpriteBG[0];
            BtnReward.GetComponent<AnimButton>().MoveUp();
            if (data.is_complete)
            {
                BtnReward.interactable = true;
                AnimBtnSpin.ChangeStyleBtn(ListSpriteBtnSpin[0], ListSpriteBtnSpin[1]);
            }
        }
        // Only the icon for type_reward is shown, with "x" and the amount, e.g. value_reward 3
        // shows "x3"; any other TypeReward leaves the icons as they were.
        switch (data.current_quest.type_reward)
        {
            case TypeReward.Coin:
                GORewardCoin.SetActive(true);
                GORewardHeart.SetActive(false);
                GORewardSpin.SetActive(false);
                TextRewardCoin.text = "x" + data.current_quest.value_reward.ToString();
                break;
            case TypeReward.Heart:
                GORewardCoin.SetActive(false);
                GORewardHeart.SetActive(true);
                GORewardSpin.SetActive(false);
                TextRewardHeart.text = "x" + data.current_quest.value_reward.ToString();
                break;
            case TypeReward.Spin:
                GORewardCoin.SetActive(false);
                GORewardHeart.SetActive(false);
                GORewardSpin.SetActive(true);
                TextRewardSpin.text = "x" + data.current_quest.value_reward.ToString();
                break;
        }
    }
}
