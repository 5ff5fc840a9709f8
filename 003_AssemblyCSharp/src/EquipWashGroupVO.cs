/// <summary>
/// One washed attribute slot: type, lock flag, index, color and value range.
/// </summary>
public class EquipWashGroupVO
{
	public int attribute_type = 0;
	public int isLock = 0;
	public int index = 0;
	public int color = 0;
	public int currPro = 0;
	public int maxPro = 0;
	public int minPro = 0;
}
