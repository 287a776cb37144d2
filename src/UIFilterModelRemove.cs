/*
 * Keeps one remove button per filter category under parentRemove, with allConfigsRemove holding
 * the record of each button in the same order as the children. Start recreates buttons for the
 * four saved filter slots, and a newly selected filter goes through onCheckButtonRemove, which
 * drops the button of the same category before adding a new one. Removal by index depends on the
 * list and the child order staying aligned.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFilterModelRemove : SingletonMono<UIFilterModelRemove>
{
    public List<ConfigFilterRecord> allConfigsRemove = new List<ConfigFilterRecord>();

    public GameObject prefabRemove;
    public Transform parentRemove;

    private void Start()
    {
        prefabRemove.SetActive(false);
        // A saved id of 0 marks an empty slot, and Init skips it.
        int filterId = DataManager.GetInt(SaveTag.FilterId, 0);
        Init(filterId);

        filterId = DataManager.GetInt(SaveTag.FilterId2, 0);
        Init(filterId);

        filterId = DataManager.GetInt(SaveTag.FilterId3, 0);
        Init(filterId);

        filterId = DataManager.GetInt(SaveTag.FilterBackground, 0);
        Init(filterId);
    }

    private void Init(int id)
    {
        if (id == 0)
        {
            return;
        }
        ConfigFilterRecord info;
        // Same id ranges as UIFilterItem.CheckSetFilter: above 300 universal, 201 to 300 event,
        // 101 to 200 premium, otherwise the base table.
        if (id > 300)
        {
            info = SGConfigManager.configFilterUniversal.GetItemById(id);
        }
        else if (id > 200)
        {
            info = SGConfigManager.configFilterEvent.GetItemById(id);
        }
        else if (id > 100)
        {
            info = SGConfigManager.configFilterPremium.GetItemById(id);
        }
        else
        {
            info = SGConfigManager.configFilter.GetItemById(id);
        }
        addRemoveButton(info);
    }

    public void onCheckButtonRemove(ConfigFilterRecord config)
    {
        if(allConfigsRemove.Count > 0)// dong muc dich la de kiem tra xem co ton tai remove item da duoc add vao list remove hay chua!!!
        {
            // Replaces any button of the same category, so picking a second face filter still
            // leaves a single face button.
            onDestroyButton(config);
        }
        addRemoveButton(config);
    }

    public void addRemoveButton(ConfigFilterRecord config)
    {
        // SetParent appends the button as the last child and Add appends its record last, keeping
        // both orders in step.
        GameObject removeButton = Instantiate(prefabRemove);
        removeButton.transform.SetParent(parentRemove, false);
        removeButton.GetComponent<UIFilterItemRemove>().Init(config);
        allConfigsRemove.Add(config);
    }
    
    public void onDestroyButton(ConfigFilterRecord config)
    {
        for (int i = 0; i < allConfigsRemove.Count; i++)
        {
            // Only the first match is removed; Destroy takes effect after the current frame, so
            // the child count drops later than the list count.
            if (allConfigsRemove[i].category == config.category)
            {
                allConfigsRemove.RemoveAt(i);
                Destroy(parentRemove.GetChild(i).gameObject);
                break;
            }
        }
    }

    public void onResetAll()
    {
        // Walks backwards so RemoveAt does not shift the indices still to visit; GetChild(i) still
        // finds each child because Destroy is deferred until after the frame.
        for (int i = allConfigsRemove.Count - 1; i >= 0; i--)
        {
            allConfigsRemove.RemoveAt(i);
            Destroy(parentRemove.GetChild(i).gameObject);
        }
        Debug.Log("reset filter !!!");
    }
}
