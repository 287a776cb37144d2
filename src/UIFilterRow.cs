/*
 * One row of the infinite scroll list: Reload maps the row index to a slice of UISceneFilter's
 * config list and fills each UIFilterItem slot. With 4 items per row, row 2 covers indices 8 to
 * 11; if only 10 configs exist, the last two slots are hidden.
 */
using OneP.InfinityScrollView;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class UIFilterRow : InfinityBaseItem
{
    public UISceneFilter controller;

    public System.Collections.Generic.List<UIFilterItem> items;

    public override void Reload(InfinityScrollView infinity, int _index)
    {
        gameObject.SetActive(true);
        base.Reload(infinity, _index);
        int numOfitemInRow = items.Count;
        int startIndex = Index * numOfitemInRow;
        int totalJsonConfig = controller.GetAllConfigCount();
        for (int i = 0; i < numOfitemInRow; i++)
        {
            if (startIndex < totalJsonConfig)
            {
                // Reactivated before Init, since a slot hidden for an earlier, shorter row can be
                // reused here.
                items[i].gameObject.SetActive(true);
                items[i].Init(controller.GetConfigByIndex(startIndex));
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
            startIndex++;
        }
    }

}
