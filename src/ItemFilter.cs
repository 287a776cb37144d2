/*
 * An entry in the purchase list showing a filter's icon and cost. Init stores the id and coin,
 * labels the cost as a negative number and loads the icon. Tapping removes the entry: a nonzero id
 * is looked up in a table chosen by range, passed to UIFilterModelRemove and cleared from the
 * chosen slots. The object is then destroyed, which drops its cost from BuyPanel's total.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ItemFilter : MonoBehaviour
{
    public Image image;
    public Text text;
    public Button btn;
    public int coin;
    public int id;

    // Use this for initialization
    void Start()
    {
        btn.onClick.AddListener(() =>
        {
            if (id != 0)
            {
                ConfigFilterRecord ConfigFilter;
                // Ranges are tested from the top down: 350 uses the universal table, 250 the event
                // table, 150 the premium table and 50 the base table.
                if (id > 300)
                {
                    ConfigFilter = SGConfigManager.configFilterUniversal.GetItemById(id);
                }
                else if (id > 200)
                {
                    ConfigFilter = SGConfigManager.configFilterEvent.GetItemById(id);

                }
                else if (id > 100)
                {
                    ConfigFilter = SGConfigManager.configFilterPremium.GetItemById(id);

                }
                else
                {
                    ConfigFilter = SGConfigManager.configFilter.GetItemById(id);

                }
                SingletonMono<UIFilterModelRemove>.Instance.onDestroyButton(ConfigFilter);
                // Every one of the four slots holding this id resets to 0, not just the first
                // match.
                for (int slot = 0; slot < 4; slot++)
                {
                    if (SingletonMono<VisageFilterController>.Instance.lastChosenItem[slot] == id)
                    {
                        SingletonMono<VisageFilterController>.Instance.lastChosenItem[slot] = 0;
                    }
                }
            }
            Destroy(gameObject);
        });
    }

    public void Init(int id, int coin)
    {
        this.id = id;
        this.coin = coin;
        text.text = "-" + coin;

        image.preserveAspect = true;
        image.sprite = SingletonMono<UIFilterLoadIcon>.Instance.GetIcon(id, false);
    }
}
