// Written from its caller (DragonCenter): the round a dragon-road cell is drawn for (DragonBoatCellItem.changTo: 1 current, other next).
public class RoundType
{
	public const int current = 1;
	public const int next = 2;
}
