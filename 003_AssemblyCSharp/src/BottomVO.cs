/// <summary>
/// Plain data for one bottom slot: item ID, count and slot index.
/// </summary>
public class BottomVO
{
	public string ID;

	public int count;

	public int index;
}
