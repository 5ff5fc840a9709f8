/// <summary>
/// Plain data for one join-request row, read by AuditListItem and FactionAudit.
/// </summary>
public class AuditItemVO
{
	public long id;
	public int vip;
	public int gender;
	public string name;
	public int lv;
	public int career;
	public int fighting;
	public bool isOnline;
}
