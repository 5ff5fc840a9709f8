/// <summary>
/// The round a dragon-road cell is drawn for (DragonBoatCellItem.changTo: 1 current, any other
/// next).
/// </summary>
public class RoundType
{
	public const int current = 1;
	public const int next = 2;
}
