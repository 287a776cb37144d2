/*
 * Feeds an EnhancedScroller with rows of emoji. Start builds nine Emoji items, then makes this
 * object the scroller's delegate and reloads, so the data must exist before ReloadData asks for
 * cell counts. Each scroller cell is one row showing up to six consecutive items from the shared
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class VideoEmojiViewController : MonoBehaviour, IEnhancedScrollerDelegate
{
    private List<Emoji> _data;
    public EnhancedScroller myScroller;
    public VideoEmojiCollectionRow emojiRow;

	private int numberOfCellsPerRow = 6;

	// Use this for initialization
	void Start ()
	{
		AddData();

		myScroller.Delegate = this;
		myScroller.ReloadData(0);

	}

	private void AddData()
	{
		_data = new List<Emoji>();
		for (int i = 1; i <= 9; i++)
		{
			Emoji item = new Emoji ();
			item.id = "Emoji_" + i;
			switch (i) 
			{
				case 1:
					item.name = "mat_cuoi_mo_mat";
					break;

				case 2:
					item.name = "mat_trai_tim";
					break;

				case 3:
					item.name = "mat_hon_trai_tim";
					break;
					
				case 4:
					item.name = "mat_nhuon_may";
					break;
					
				case 5:
					item.name = "mat_cuoi_tit_mat";
					break;
					
				case 6:
					item.name = "mat_nheo_mat";
					break;
					
				case 7:
					item.name = "mat_cuoi";
					break;
					
				case 8:
					item.name = "mat_khoc";
					break;
					
				case 9:
					item.name = "mat_go_kieng";
					break;
			}
			
			_data.Add(item);
		}

	}


	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		// Rounds up so that a partial last row still gets a cell: 9 items at 6 per row gives 2
		// rows.
		return Mathf.CeilToInt((float) _data.Count / (float) numberOfCellsPerRow);
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return 100;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		VideoEmojiCollectionRow cellView = scroller.GetCellView(emojiRow) as VideoEmojiCollectionRow;

		// Passes the whole list and this row's first index, so row 1 starts at item 6.
		cellView.SetData(_data, dataIndex * numberOfCellsPerRow);

		return cellView;
	}
}
