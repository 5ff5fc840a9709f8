/// <summary>
/// One faction member row.
/// </summary>
public class MemberItemVO
{
	public long id;
	public string name = "";
	public int gender;
	public int lv;
	/// <summary>The member's post (FactionUtil.LEADER_TYPE ...).</summary>
	public int post;
	public int fighting;
	public int currentDonate;
	public int totalDonate;
	public int leftTime;
}
