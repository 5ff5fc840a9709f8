/// <summary>
/// Shared constants: the item-detail cell type 12 (show only, no buttons) and the ways a mount
/// illusion is obtained.
/// </summary>
public class Constant
{
	public const int Pack_Cell_Type_12 = 12;

	public enum MountIllusionType
	{
		Gift = 1,
		Acquire = 2,
		LimitBuy = 3
	}
}
