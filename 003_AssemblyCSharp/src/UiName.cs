/// <summary>
/// Placeholder texts given to UICreate.createLabel; the achievement views set the real text
/// when their data arrives, so both start empty.
/// </summary>
public class UiName
{
	public const string normal = "";
	public const string play = "";
}
