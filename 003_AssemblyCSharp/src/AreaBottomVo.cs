/// <summary>
/// One arena record: when, against whom, won or lost, and the rank (changed or not).
/// </summary>
public class AreaBottomVo
{
	public int passTime;
	public int type;
	public bool isWin;
	public string name;
	public int rank;
	public bool rankChange;
}
