/// <summary>
/// Kind of a quest config row. The rows give it as a number and no code names a kind.
/// </summary>
public enum QuestCategory
{
}
