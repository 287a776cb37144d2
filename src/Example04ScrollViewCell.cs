/*
 * Shows one song's artwork in the wheel and hands a press on its button to the shared context's
 * OnPressedCell, which Example04ScrollView's UpdateData sets to select this cell's DataIndex.
 */
using FancyScrollView;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A cell of the song wheel: the song's artwork; pressing it selects the song.
/// </summary>
public class Example04ScrollViewCell : FancyScrollViewCell<Example04CellDto, Example04ScrollViewContext>
{
    public Image ImgArtWork;
    public Button button;

    private Example04ScrollViewContext _context;

    private void Start()
    {
        button.onClick.AddListener(OnPressedCell);
    }

    public override void SetContext(Example04ScrollViewContext context)
    {
        _context = context;
    }

    public override void UpdateContent(Example04CellDto itemData)
    {
        ImgArtWork.sprite = itemData.songProperty.ArtWork;
    }

    private void OnPressedCell()
    {
        // A press before SetContext, or before UpdateData sets the handler, is ignored.
        if (_context != null && _context.OnPressedCell != null)
        {
            _context.OnPressedCell(this);
        }
    }
}
