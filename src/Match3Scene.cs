/// <summary>
/// The match-3 level's tallies that LevelEndWindow shows. GoldCount holds the gold at the level's
/// start until the window turns it into the gold earned.
/// </summary>
public class Match3Scene
{
    public static int ElementsCount = 0;
    public static int ComboCount = 0;
    public static int GoldCount = 0;
    public static int ArtefCount = 0;
    public static int PuzzleCount = 0;
    public static int TotalCount = 0;
    public static int AwardCount = 0;
}
