/// <summary>The role-creation name holder; no member is used.</summary>
public class RoleName
{
}
