/// <summary>
/// One row of the faction fighting faction ranking.
/// </summary>
public class FactionFightingFactionListItemVO
{
	public int rank;
	public long factionId;
	public string leaderName = "";
	public string factionName = "";
	public int factionForce;
	public int factionScore;
}
