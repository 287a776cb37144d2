/*
 * Lets the user report a contact for one of two reasons chosen with toggles, and sends the report
 * with a texture through GameSparkController. Build packs the contact, a handler and the texture
 * for OnShow. The send button turns the chosen reason into the two int flags that SendReport
 * takes.
 */
using System.Collections;
using Zalvevik.Common.Popup;
using UnityEngine;
using UnityEngine.UI;
public class ReportPopup : BasePopup
{
    private const string CONTACT_KEY = "Contact";
    private const string HANDLER_KEY = "Handler";
    private const string TEXTURE_KEY = "Texture";
    public ReportType reportType;

    public Toggle sexContentTg;
    public Toggle genderTg;
    public Button sendBtn;
    private ContactData _contact;
    private Button reportBtn;
    private System.Action<bool> _handler;
    private Texture2D _texture;
    public enum ReportType
    {
        sex = 1,
        gender = 2
    }

    public static Hashtable Build(ContactData contact, System.Action<bool> handler, Texture2D texture)
    {
        Hashtable data = new Hashtable();
        data.Add(CONTACT_KEY, contact);
        data.Add(HANDLER_KEY, handler);
        data.Add(TEXTURE_KEY, texture);
        return data;
    }

    public override string PopupName
    {
        get
        {
            return "Report";
        }

    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        if (data != null)
        {
            Hashtable hashtable = data as Hashtable;
            // These are direct casts: a value of another type throws InvalidCastException, while a
            // missing key gives null.
            _contact = (ContactData)hashtable[CONTACT_KEY];
            _handler = (System.Action<bool>)hashtable[HANDLER_KEY];
            _texture = (Texture2D)hashtable[TEXTURE_KEY];
        }
        // Each show resets the choice to sex, whatever was picked before.
        reportType = ReportType.sex;
        sexContentTg.isOn = true;
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        sendBtn.onClick.AddListener(onSendReport);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        sendBtn.onClick.RemoveListener(onSendReport);
    }
    public void ChoseReportType()
    {
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        if (sexContentTg.isOn)
        {
            reportType = ReportType.sex;
        }
        else
        {
            reportType = ReportType.gender;
        }
    }

    private void onSendReport()
    {
        // One flag becomes 1 and the other stays -1, so sex gives (1, -1) and gender gives (-1,
        // 1). This local shadows the field, hence this.reportType in the switch.
        int reportType = -1;
        int reportGender = -1;
        switch (this.reportType)
        {
            case ReportType.sex:
                reportType = 1;
                break;
            case ReportType.gender:
                reportGender = 1;
                break;
        }
        GameSparkController.Instance.SendReport(_contact.id, _texture, _handler, reportType, reportGender);
        // The popup hides as soon as SendReport returns.
        HidePopupSelf();
    }
}
