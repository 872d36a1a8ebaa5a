/// <summary>
/// A counter of LevelEndWindow's tally.
/// </summary>
public class Ticker
{
}
