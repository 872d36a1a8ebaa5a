/// <summary>
/// How ChangeListener.ChangeScale runs: from the start value to the end value.
/// </summary>
public enum ChangeType
{
    StartToEnd
}
