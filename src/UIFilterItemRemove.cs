/*
 * A small button that removes one applied filter. Init stores a record that copies only the item's
 * category and type, sets the icon and hooks the click. The click loads that record, drops the
 * matching entry in UIFilterModelRemove, destroys this button and clears the shared buy button and
 * the selection highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFilterItemRemove : MonoBehaviour
{
    private ConfigFilterRecord info;
    private ConfigFilterRecord removeConfig;

	// Use this for initialization
	public void Init (ConfigFilterRecord info)
	{
	    // With a null record the instance stays inactive, as the prefab was deactivated before
	    // cloning.
	    if (info != null)
	    {
            // Id 0 is the same value UIFilterModelRemove treats as no saved filter.
            removeConfig = new ConfigFilterRecord();
            removeConfig.id = 0;
	        removeConfig.category = info.category;
	        removeConfig.type = info.type;

            gameObject.transform.localScale = Vector3.one;
            // Listeners are cleared first so that onRemoveClick is attached only once.
            gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            gameObject.GetComponent<Button>().onClick.AddListener(onRemoveClick);
            gameObject.transform.GetChild(0).GetComponent<Image>().sprite = SingletonMono<UIFilterLoadIcon>.Instance.GetIcon(info.id,false);
	        gameObject.SetActive(true);
	    }
    }

    private void onRemoveClick()
    {
        Debug.Log("remove model " + removeConfig.type);
        SingletonMono<VisageFilterController>.Instance.Load(removeConfig);
        SingletonMono<UIFilterModelRemove>.Instance.onDestroyButton(removeConfig);
        Destroy(gameObject);
        SingletonMono<UISceneFilter>.Instance.buyBtn.onClick.RemoveAllListeners();
        SingletonMono<UISceneFilter>.Instance.buyBtn.gameObject.SetActive(false);
        if (SingletonMono<UISceneFilter>.Instance.currentFilter != null)
        {
            SingletonMono<UISceneFilter>.Instance.currentFilter.gameObject.SetActive(false);
            SingletonMono<UISceneFilter>.Instance.currentFilter = null;
        }
    }

}
