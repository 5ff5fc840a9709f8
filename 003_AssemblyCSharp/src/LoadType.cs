// Written from its callers (TaskCell and OpenBoxTipsPanel pass it as the priority of LoadManager's load calls, which LoadManager takes from 1 to 3 with 2 as its default).
/// <summary>
/// Load priorities named after what is loaded; both take LoadManager's default priority.
/// </summary>
public class LoadType
{
	public const int ASSETBUNDLE = 2;
	public const int UIATLAS = 2;
}
