/*
 * Runs the ringing screen of a video call for both the caller and the receiver. BuildData packs a
 * contact and two flags into the Hashtable that OnShow reads. The caller side sends the call
 * request, and the receiver side gets an accept button. Both sides start a countdown that ends the
 * call when it runs out. Accepting logs an accept event to GameSparks, and ending logs a deny
 * event and then disconnects TwilioController. The popup also closes when FriendManager reports a
 * denial or FindMatchManager reports an accepted call.
 */
using Zalvevik.Common.Popup;
using GameSparks.Api.Responses;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CallVideoPopup : BasePopup
{
    private const string CONTACT_KEY = "Contact";
    private const string IS_CALL_KEY = "IsCall";
    private const string IS_LIMIT = "IsLimit";
    public Button acceptCallVideoBtn;
    public Button endCallVideoBtn;
    public AvatarBox avatarImg;
    public Text nameTxt;
    public Text likeTxt;
    public Image flagImg;
    private ContactData _contact;
    private bool _isCall;
    private bool _isLimit;
    private SoundManager.AUDIOLIST currentAudioCall;
    [SerializeField] private GameObject _limitObj;
    /// <summary>
    /// Seconds left to ring, counted down once per second by whichever countdown coroutine OnShow
    /// starts.
    /// </summary>
    private int timeOut = 20;
    public static Hashtable BuildData(ContactData contactData, bool isCall, bool isLimit = false)
    {
        Hashtable data = new Hashtable();
        data.Add(CONTACT_KEY, contactData);
        data.Add(IS_CALL_KEY, isCall);
        data.Add(IS_LIMIT, isLimit);
        return data;
    }

    public override string PopupName
    {
        get
        {
            return "CallVideo";
        }

    }
    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        acceptCallVideoBtn.onClick.AddListener(onAcceptCallVideo);
        endCallVideoBtn.onClick.AddListener(onEndCallVideo);
        FriendManager.Instance.denyFriendCall.AddListener(OnDenyFriendHandler);
        FindMatchManager.Instance.acceptVideoCallWithFriend.AddListener(LoadCallVideoWithFriend);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        acceptCallVideoBtn.onClick.RemoveListener(onAcceptCallVideo);
        endCallVideoBtn.onClick.RemoveListener(onEndCallVideo);
        // Removes the same delegates OnAddEvent added, so the singleton events stop calling this
        // popup.
        FriendManager.Instance.denyFriendCall.RemoveListener(OnDenyFriendHandler);
        FindMatchManager.Instance.acceptVideoCallWithFriend.RemoveListener(LoadCallVideoWithFriend);
    }

    /// <summary>
    /// The alert puts the contact's name in place of the [FRIEND] marker, and the call is
    /// disconnected locally without sending a deny event back.
    /// </summary>
    private void OnDenyFriendHandler(ContactData contactData)
    {
        "[FRIEND] has been deny the phone call.".Replace("[FRIEND]", contactData.name).ShowAlert();
        onDenyFriendCall();
        HidePopupSelf();
    }

    void Awake()
    {

    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        //check is call or request

        Hashtable hashtable = data as Hashtable;
        // Expects the Hashtable from BuildData: if data is not a Hashtable, or a flag entry is
        // missing, the lookups and bool unboxing below throw.
        _contact = hashtable[CONTACT_KEY] as ContactData;
        _isCall = (bool)hashtable[IS_CALL_KEY];
        _isLimit = (bool)hashtable[IS_LIMIT];
        _limitObj.SetActive(_isLimit);
        avatarImg.UpdateData(_contact.id, _contact.avatarURL);
        nameTxt.text = _contact.name;
        likeTxt.text = _contact.like.ToString();
        flagImg.sprite = LoadIcons.Instance.GetFlag(_contact.countryCode);
        // The caller sends the request through FriendManager and sees only the end button, while
        // the receiver sees both buttons so it can accept or decline.
        if (_isCall)
        {
            FriendManager.Instance.SendCallVideo(_contact.id, _isLimit);
            StartCoroutine(timeOutCall());
            acceptCallVideoBtn.gameObject.SetActive(false);
            endCallVideoBtn.gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine(timeOutCallReceiver());
            acceptCallVideoBtn.gameObject.SetActive(true);
            endCallVideoBtn.gameObject.SetActive(true);
        }
        // The int overload of Random.Range excludes its maximum, so this picks 28, 29 or 30, and
        // OnDestroy stops that same sound.
        currentAudioCall = (SoundManager.AUDIOLIST)Random.Range(28, 31);
        SoundManager.instance.PlaySound(currentAudioCall);
    }
    IEnumerator timeOutCall()
    {
        // Starting from 20, the loop waits 20 one-second steps, then tells the caller nobody
        // answered and ends the call.
        while (timeOut > 0)
        {
            yield return new WaitForSeconds(1);
            timeOut--;
        }
        "Your friend no answer.".ShowAlert();
        onEndCallVideo();
    }
    /// <summary>
    /// After 20 seconds with no answer, the receiver declines the call and closes the popup.
    /// </summary>
    IEnumerator timeOutCallReceiver()
    {
        while (timeOut > 0)
        {
            yield return new WaitForSeconds(1);
            timeOut--;
        }
        onEndCallVideo();
    }
    /// <summary>
    /// The end button and both countdowns use this path, which sends the deny event for _contact
    /// and hides the popup without waiting for the server reply.
    /// </summary>
    void onEndCallVideo()
    {
        Debug.Log("onEndCallVideo");
        onCancelCallVideo();
        HidePopupSelf();
    }

    /// <summary>
    /// Hands _contact to VideoQuickMatchManager as the partner and moves to the video connect
    /// screen, so the popup closes here rather than in onAcceptCallVideo.
    /// </summary>
    void LoadCallVideoWithFriend()
    {
        HidePopupSelf();
        VideoQuickMatchManager.Instance.SetParner(_contact, true);
        Controller.Instance.GotoVideoConnect();
    }

    void onAcceptCallVideo()
    {
        // Update adds frame time to timer from this moment on.
        isStartTime = true;
        timer = 0;
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        Debug.Log("onAcceptCallVideo");
        // Disabling the button stops repeated taps from sending the accept event more than once.
        acceptCallVideoBtn.interactable = false;
        // Stops the ring countdown started in OnShow, so it cannot decline the accepted call.
        StopAllCoroutines();
        GameSparks.Api.Requests.LogEventRequest_onAcceptVideoCall request_onAcceptVideoCall = new GameSparks.Api.Requests.LogEventRequest_onAcceptVideoCall();
        request_onAcceptVideoCall.Set_targetId(_contact.id);
        // A failed request is only logged, which leaves the popup open with its countdown already
        // stopped.
        request_onAcceptVideoCall.Send((res) =>
        {
            if (res.HasErrors)
            {
                Debug.LogError(res.Errors.JSON);
                return;
            }
            Debug.Log("onAcceptCallVideo success");
        });
    }

    void onCancelCallVideo()
    {
        GameSparks.Api.Requests.LogEventRequest_onDenyVideoCall request_onDenyVideoCall = new GameSparks.Api.Requests.LogEventRequest_onDenyVideoCall();
        request_onDenyVideoCall.Set_targetId(_contact.id);
        request_onDenyVideoCall.Send((res) =>
        {
            if (res.HasErrors)
            {
                Debug.LogError(res.Errors.JSON);
                return;
            }
            Debug.Log("CancelCallVideo success");
            // The Twilio disconnect runs only when the deny request succeeds, and an error
            // response is only logged.
            onDenyFriendCall();
        });
    }

    void onDenyFriendCall()
    {
        Debug.Log("onDenyFriendCall");
        SingletonComponent<TwilioController>.Instance.Disconnect();
    }

    private float timer = 0;
    private bool isStartTime = false;
    void Update()
    {
        if (isStartTime)
        {
            timer += Time.deltaTime;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Stops the ring sound picked in OnShow, so it doesn't keep playing after the popup is
        // gone.
        SoundManager.instance.StopSound(currentAudioCall);
    }
}
