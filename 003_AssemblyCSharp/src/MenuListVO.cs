/// <summary>
/// The player a pop-up menu acts on.
/// </summary>
public class MenuListVO
{
	public long roleID;
	public string roleName = "";
	public int roleLevel;
	/// <summary>1 marks a menu opened from the peak match.</summary>
	public int type;
}
