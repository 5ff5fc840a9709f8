/// <summary>
/// One team member or team applicant.
/// </summary>
public class TeamMemVo
{
	public long id;
	public string name = "";
	public int lv;
	public int fighting;
	public int career;
	public int gender;
	public int hp;
	public int maxHp;
	public bool isLeader;
	/// <summary>3 shows the member as online.</summary>
	public int onLine;
}
