/*
 * One shop row: SetData fills the gem and price text and hooks up the buy button. A click plays a
 * button animation and raises the static buyProductClicked with the row's data, but only when a
 * handler is subscribed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public Text gemTxt, priceTxt;
    public Button buyBtn;
    public static event BuyProductEvent buyProductClicked;
    private ShopData data;
    public delegate void BuyProductEvent(ShopData data);

    public void SetData(ShopData data)
    {
        this.data = data;
        buyBtn.onClick.AddListener(() => { onBuyClick(data.pack_id); });
        gemTxt.text = data.gem.ToString();
        // The price gets a dollar prefix, so a price of 2 shows as $2.
        priceTxt.text = "$" + data.price.ToString();
    }

    private void onBuyClick(string id)
    {
        if (buyProductClicked != null)
        {
            Utilities.AnimationButtonClick(transform, true);
            buyProductClicked(data);
        }
    }
}
