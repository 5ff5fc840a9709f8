// Written from its caller (CreateRole makes one; random names come from the server, "sGetPlayerRandomName").
/// <summary>The role-creation name holder; no member is used.</summary>
public class RoleName
{
}
