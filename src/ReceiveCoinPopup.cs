/*
 * Shows how many coins were received. A caller builds the show data with BuildData, and OnShow
 * reads the amount back under the same key.
 */
using System.Collections;
using Zalvevik.Common.Popup;
using UnityEngine;
using UnityEngine.UI;

public class ReceiveCoinPopup : BasePopup
{
    private const string COIN = "Coin";

    [SerializeField]
    private Text _coinText;

    public override string PopupName
    {
        get
        {
            return "ReceiveCoin";
        }
    }

    public static Hashtable BuildData(int coin)
    {
        Hashtable ht = new Hashtable();
        ht.Add(COIN, coin);
        return ht;
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        if (data != null)
        {
            Hashtable ht = data as Hashtable;
            // The cast needs a boxed int under COIN, which BuildData provides. For example, 1
            // shows "1 Coin" and 5 shows "5 Coins"; 0 also takes the singular form.
            int coin = (int)ht[COIN];
            _coinText.text = coin > 1 ? coin + " Coins" : coin + " Coin";
        }
    }
}
