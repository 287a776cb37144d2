/*
 * Builds a fixed list of selectable games, feeds it to the scroll view, and shows the chosen
 * game's name and icon in separate UI elements. Awake fills the list and subscribes to the view's
 * static OnSelectGame, and OnDestroy removes that handler. The view raises the event when its
 * position controller reports a selected item. Selection changes go through
 * scrollView.UpdateSelection so the scroll and the context index stay together.
 */
using System.Collections.Generic;
using UnityEngine;
using FancyScrollView;
using UnityEngine.UI;
using System;

public class SelectGameScrollManager : MonoBehaviour
{
    [SerializeField] SelectGameScrollView scrollView = default;

    ScrollViewContext context;
    [SerializeField] Image iconImg;
    [SerializeField] Text nameTxt;

    readonly List<SelectGameData> cellData = new List<SelectGameData>();

    void SelectCell(int index)
    {
        // Out-of-range indices are ignored; with the two entries only 0 and 1 scroll.
        if ((index >= 0) && (index < cellData.Count))
        {
            scrollView.UpdateSelection(index);
        }
    }

    void Awake()
    {
        Setup();
        SelectGameScrollView.OnSelectGame += SelectGame;
    }

    void onClearFitlerClick()
    {
        scrollView.UpdateSelection(0);
    }

    void AddDataGame()
    {
        // Clearing first keeps repeated Setup calls from duplicating the two entries.
        cellData.Clear();

        var dataFaceDance = new SelectGameData();
        dataFaceDance.id = "img_facedance";
        dataFaceDance.name = "Face Dance";
        dataFaceDance.gameType = GameType.FaceDance;

        var dataFaceDraw = new SelectGameData();
        dataFaceDraw.id = "img_facedraw";
        dataFaceDraw.name = "Face Draw";
        dataFaceDraw.gameType = GameType.FaceDraw;

        cellData.Add(dataFaceDance);
        cellData.Add(dataFaceDraw);
    }
    public void Setup(int indexSelect = 0)
    {
        AddDataGame();
        context = new ScrollViewContext
        {
            SelectedIndex = indexSelect
        };

        scrollView.UpdateData(cellData, context);
        // Scrolls to the starting index; for example, Setup(1) opens on Face Draw.
        scrollView.UpdateSelection(context.SelectedIndex);
    }
    void SelectGame(int index)
    {
        // Expects an index within cellData, as reported by the view.
        nameTxt.text = cellData[index].name;
        iconImg.sprite = SingletonMono<LoadIcons>.Instance.GetIcon(cellData[index].id);
        Debug.Log("select game: " + cellData[index].gameType);
    }
    void OnDestroy()
    {
        SelectGameScrollView.OnSelectGame -= SelectGame;
    }
}
