/// <summary>
/// The match-3 level's field; ElementsSet names the sprite of its elements.
/// </summary>
public class Match3Field
{
    public string ElementsSet = string.Empty;
}
