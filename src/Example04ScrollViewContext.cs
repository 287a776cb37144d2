using System;

/// <summary>
/// State the song wheel shares with its cells: the selected index and the press handler.
/// </summary>
public class Example04ScrollViewContext
{
    public Action<Example04ScrollViewCell> OnPressedCell;
    public int SelectedIndex = -1;
}
