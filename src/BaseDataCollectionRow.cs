/// <summary>
/// The data of one scroller row: its height and which kind of row shows it.
/// </summary>
public class BaseDataCollectionRow
{
    public float Height { get; set; }
    public int RowType { get; set; }
}
