/// <summary>
/// Holds an id and a count as strings.
/// </summary>
internal class NeedVO
{
	private string id;

	private string count;
}
