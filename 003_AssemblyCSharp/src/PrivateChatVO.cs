/// <summary>
/// Identifies a private chat partner; roleID is the dictionary key used across the chat tabs.
/// </summary>
public class PrivateChatVO
{
	public string roleName;
	public string roleID;
	public bool isInitiative = true;
}
