// Written from its callers (missing from the first commit): one row of the faction fighting faction ranking.
public class FactionFightingFactionListItemVO
{
	public int rank;
	public long factionId;
	public string leaderName = "";
	public string factionName = "";
	public int factionForce;
	public int factionScore;
}
