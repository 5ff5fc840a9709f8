/// <summary>
/// Load priorities named after what is loaded; both take LoadManager's default priority.
/// </summary>
public class LoadType
{
	public const int ASSETBUNDLE = 2;
	public const int UIATLAS = 2;
}
