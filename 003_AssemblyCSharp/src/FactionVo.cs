/// <summary>
/// One faction (guild), as a list row or as the player's own.
/// </summary>
public class FactionVo
{
	/// <summary>The faction's id; 0 when the player has none.</summary>
	public long index;
	/// <summary>1-based place within the shown page.</summary>
	public int indexShow;
	public int rank;
	public string name = "";
	public int lvl;
	public string leaderName = "";
	/// <summary>Members now.</summary>
	public int count;
	public int fighting;
	/// <summary>0: the player may apply; 1: applied.</summary>
	public int isApply;
	public string intro = "";
	/// <summary>The player's post (FactionUtil.LEADER_TYPE ...).</summary>
	public int position;
	public bool hasFaction;
	public int leftRecruitTime;
	public int currentExp;
	public int totalExp;
}
