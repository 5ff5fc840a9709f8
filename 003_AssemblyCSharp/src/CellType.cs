/// <summary>
/// Item-detail cell types (ToolImage.cellType, read by ItemDetailWindow): every image named here
/// only shows an item the player does not hold in that place (rewards, materials, the revive
/// item), so all open the detail without action buttons, type 12.
/// </summary>
public class CellType
{
	public const int PACK = 12;
	public const int BAG_CELL = 12;
	public const int TOOL = 12;
	public const int DEAD = 12;
	public const int TYPE_NPCTALK = 12;
}
