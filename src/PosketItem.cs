/// <summary>
/// An item of a ScrolledPocket's list.
/// </summary>
public class PosketItem
{
}
