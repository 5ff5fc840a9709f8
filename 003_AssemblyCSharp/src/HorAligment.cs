/// <summary>
/// Layouts of ToolUtil.makeMaterialString5; 2 is "name cost/owned".
/// </summary>
public class HorAligment
{
	public const int Right = 2;
}
