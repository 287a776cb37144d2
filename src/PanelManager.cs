/*
 * Opens and closes UI panels by name: ListPanel holds the prefabs to copy from, and
 * ListPanelActive holds the copies now open. LoadPanel clones a prefab under a parent, renames the
 * copy to the requested name and starts its entry animation. UnLoadPanel finds open copies by that
 * name, drops them from the list and starts their exit animation, which destroys them.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class PanelManager : MonoBehaviour
{
    public List<Transform> ListParent;
    public List<PanelObject> ListPanel;
    public List<PanelObject> ListPanelActive;

    public void LoadPanel(string name_panel, Transform parent, bool is_sound = true, Action OnComplete = null)
    {
        int i = ReturnIndex(name_panel);

        // Refuses names with no prefab and names already open, so at most one copy per name is
        // open; the log shows -1 or the found index.
        if (i == -1 || CheckPanelActive(name_panel))
        {
            Debug.LogError("Fail to load Panel " + i);
            return;
        }

        PanelObject panel = Instantiate(ListPanel[i], parent);
        panel.transform.localScale = Vector3.one;
        // Instantiate adds "(Clone)" to the name, and renaming lets the name lookups below match.
        panel.gameObject.name = name_panel;
        panel.gameObject.SetActive(true);
        panel.LoadPanel(OnComplete, is_sound);

        ListPanelActive.Add(panel);
    }

    public void UnLoadPanel(string name_panel, bool is_sound = true, Action OnComplete = null)
    {
        for (int i = 0; i < ListPanelActive.Count; i++)
        {
            if (ListPanelActive[i].gameObject.name == name_panel)
            {
                ListPanelActive[i].UnLoadPanel(OnComplete, is_sound);
                ListPanelActive.RemoveAt(i);
            }
        }
    }

    public int ReturnIndex(string name)
    {
        for (var e = 0; e < ListPanel.Count; e++)
        {
            if (name == ListPanel[e].gameObject.name) return e;
        }
        return -1;
    }

    public bool CheckPanelActive(string name)
    {
        for (var e = 0; e < ListPanelActive.Count; e++)
        {
            if (name == ListPanelActive[e].gameObject.name) return true;
        }
        return false;
    }
}
