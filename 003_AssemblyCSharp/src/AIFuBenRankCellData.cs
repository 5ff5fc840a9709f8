/// <summary>
/// Plain values for one row of the ranking list.
/// </summary>
public class AIFuBenRankCellData
{
	public int index;
	public int weekIndex;//周排行用
	public int model;
	public int time;
	public string name;
}
