/// <summary>
/// One pack-list row for LeftItem: item ID and count.
/// </summary>
public class PackageItemVO
{
	public string ID;

	public int count;
}
