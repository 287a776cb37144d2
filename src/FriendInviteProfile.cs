using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Friend invite profile. A prefab friend button.
/// </summary>
public class FriendInviteProfile : MonoBehaviour
{
    /// <summary>
    /// Facebook avatar of friend.
    /// </summary>
    public Image fbAvatar;

    /// <summary>
    /// Name of friend.
    /// </summary>
    public Text fbName;

    /// <summary>
    /// Is tick to friends.
    /// </summary>
    public Image tick;

    /// <summary>
    /// Button.
    /// </summary>
    public Button btn;

    /// <summary>
    /// Friend rank.
    /// </summary>
    public Text fbRank;

    /// <summary>
    /// Friend score
    /// </summary>
    public Text fbScore;

    /// <summary>
    /// Gets or sets the facebook ID.
    /// </summary>
    /// <value>The facebook ID.</value>
    public string FacebookID { get; set; }

    /// <summary>
    /// Is is tick.
    /// </summary>
    public bool isTick { get; set; }

    void Start()
    {
        // Taps toggle the tick; the listener is added once, in Start.
        btn.onClick.AddListener(Click);
        isTick = false;
    }

    /// <summary>
    /// Set data.
    /// </summary>
    /// <param name="id">ID of facebook.</param>
    /// <param name="nameFB">Name of facebook</param>
    public void Set(string id, string nameFB)
    {
        FacebookID = id;
        fbName.text = nameFB;
        LoadAvatar();
    }

    /// <summary>
    /// Queries the score.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="nameFB">Name of facebook.</param>
    /// <param name="rankFB">Rank of facebook.</param>
    /// <param name="scoreFB">Score of facebook.</param>
    public void QueryScore(string id, string nameFB, string rankFB, string scoreFB)
    {
        FacebookID = id;
        fbName.text = nameFB;
        fbRank.text = rankFB;
        fbScore.text = scoreFB;
        LoadAvatar();
    }

    /// <summary>
    /// Load facebook avatar.
    /// </summary>
    private void LoadAvatar()
    {
        // The Graph API picture request asks for a 128 by 128 square avatar.
        FB.API("/" + FacebookID + "/picture?type=square&height=128&width=128", HttpMethod.GET, delegate (IGraphResult result)
        {
            // If no texture comes back, the avatar already on the prefab stays as it is.
            if (result.Texture != null)
            {
                Texture2D texture = result.Texture;
                // overrideSprite is used, so the sprite assigned on the prefab is left unchanged.
                fbAvatar.overrideSprite = Sprite.Create(result.Texture,
                         new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
            }
        });
    }

    /// <summary>
    /// Tick to friends.
    /// </summary>
    public void TickOn()
    {
        isTick = true;
        tick.sprite = Resources.Load<Sprite>("Setting/Facebook/fb_tick");
    }

    /// <summary>
    /// Tick off to friends.
    /// </summary>
    public void TickOff()
    {
        isTick = false;
        tick.sprite = Resources.Load<Sprite>("Setting/Facebook/fb_untick");
    }

    /// <summary>
    /// Handle for onclick.
    /// </summary>
    private void Click()
    {
        // Click toggles the tick state and loads the matching sprite, the same as TickOn and
        // TickOff.
        isTick = !isTick;
        if (isTick)
        {
            tick.sprite = Resources.Load<Sprite>("Setting/Facebook/fb_tick");
        }
        else
        {
            tick.sprite = Resources.Load<Sprite>("Setting/Facebook/fb_untick");
        }
    }
}
