/// <summary>
/// Kind of a filter config row. Rows of 2, 3 and 4 (4: background, no named kind) fill the second,
/// third and fourth chosen-filter slots; the others the first.
/// </summary>
public enum FilterCategory
{
    Set = 0,
    Face = 1,
    Glass = 2,
    Hat = 3
}
