// Written from its callers (missing from the first commit): the player a pop-up menu acts on.
public class MenuListVO
{
	public long roleID;
	public string roleName = "";
	public int roleLevel;
	/// <summary>1 marks a menu opened from the peak match.</summary>
	public int type;
}
